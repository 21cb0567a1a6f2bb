/*
 * Models a nationality row linked to a country id, filled from a data reader by column name; GetId
 * returns the nationality id as text. NationalityId is the lookup value member and NationalityName
 * the sorted display member. Country and AddressCountryId have no lookup column tag.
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
    public class Nationality : IBaseClass
    {
        #region Properties
        [LookupListProperty(_columnOrder: -1, _isValueMember: true)]
        public int NationalityId { get; set; }

        public string Country { get; set; } = "";

        [LookupListProperty(_sorted: true, _columnOrder: 1, _isDisplayMember: true)]
        public string NationalityName { get ; set; } = "";

        public int AddressCountryId { get; set; }
        public string GetId() { return NationalityId.ToString(); }
        #endregion

        #region SetObjPropertiesByDataReader

        /// <summary>
        /// Maps four columns by name, and a column missing from the reader's row makes the indexer
        /// throw.
        /// </summary>
        public static Nationality GetObjByDataReader(IDataReader dr)
        {
            return new Nationality
            {
                NationalityId = Extensions.ToInt(dr["NationalityId"]),
                AddressCountryId = Extensions.ToInt(dr["AddressCountryId"]),
                Country = Extensions.ToString(dr["Country"]),
                NationalityName = Extensions.ToString(dr["NationalityName"])
            };
        }
        #endregion
    }
}
