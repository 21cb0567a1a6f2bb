/*
 * Models a postal code row with its city, county, community, state and country ids, coordinates
 * and accuracy, filled from a data reader by column name. The lookup tags make AddressPostalCodeId
 * the value member and City the sorted display member, and PostalCode and County get their own
 * column settings. GetId returns the postal code id as text for IBaseClass.
 */
using EltaVik.Attributes;
using EltaVik.Interfaces;
using ZalraVia.Conversions;
using ZalraVia.StringManipulation;
using System.Data;
using Extensions = ZalraVia.Conversions.Extensions;
using static ZalraVia.Conversions.Extensions;
using static ZalraVia.StringManipulation.Extensions;

namespace EltaVik.Entities.AddressEntities
{
    public class AddressPostalCode : IBaseClass
    {
        #region Properties

        /// <summary>
        /// The positional arguments give width 10, not sorted, column order -1, value member true
        /// and display member false. The medium flag stays at its default of false.
        /// </summary>
        [LookupListProperty(10, false, -1, true, false)]
        public int AddressPostalCodeId { get; set; }
        public int AddressStateId { get; set; }
        /// <summary>
        /// Positional arguments: width 50, not sorted, column order 0, and neither value nor
        /// display member.
        /// </summary>
        [LookupListProperty(50, false, 0, false, false)]
        public string PostalCode { get; set; } = "";
        [LookupListProperty(_sorted: true, _columnOrder: 1, _isDisplayMember: true)]
        public string City { get; set; } = "";
        [LookupListProperty(_columnOrder: 2)]
        public string County { get; set; } = "";
        public string ShortCounty { get; set; } = "";
        /// <summary>
        /// Sub delimitation unit for existing cities and communities
        /// </summary>
        public string Community { get; set; } = "";
        public string ShortCommunity { get; set; } = "";
        public int AddressCountryId { get; set; }

        /// <summary>
        /// Coordination point of the zip code
        /// </summary>
        public decimal Latitude { get; set; }
        /// <summary>
        /// Coordination point of the zip code
        /// </summary>
        public decimal Langitude { get; set; }

        /// <summary>
        /// "100" => high hit 
        /// "50" => less hit 
        /// </summary>
        public int Accuracy { get; set; }

        public string GetId() { return AddressPostalCodeId.ToString(); }
        #endregion
        #region SetObjPropertiesByDataReader

        /// <summary>
        /// Assigns every property from the column with the same name, ShortCounty and
        /// ShortCommunity included. Latitude and Langitude go through ToDecimal, the ids and
        /// Accuracy through ToInt, and the texts through ToString.
        /// </summary>
        public static AddressPostalCode GetObjByDataReader(IDataReader dr)
        {
            return new AddressPostalCode
            {
                AddressCountryId = Extensions.ToInt(dr["AddressCountryId"]),
                Accuracy = Extensions.ToInt(dr["Accuracy"]),
                AddressPostalCodeId = Extensions.ToInt(dr["AddressPostalCodeId"]),
                AddressStateId = Extensions.ToInt(dr["AddressStateId"]),
                City = Extensions.ToString(dr["City"]),
                Community = Extensions.ToString(dr["Community"]),
                County = Extensions.ToString(dr["County"]),
                Langitude = Extensions.ToDecimal(dr["Langitude"]),
                Latitude = Extensions.ToDecimal(dr["Latitude"]),
                PostalCode = Extensions.ToString(dr["PostalCode"]),
                ShortCommunity = Extensions.ToString(dr["ShortCommunity"]),
                ShortCounty = Extensions.ToString(dr["ShortCounty"])
            };
        }
        #endregion
    }
}
