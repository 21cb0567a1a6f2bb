/*
 * Models one country row and builds it from a data reader by column name, converting each value
 * with the ZalraVia conversion helpers. The lookup tags make AddressCountryId the value member and
 * Name the sorted display member, and Alpha3 and CountryCode carry column settings. Alpha2 and Iso
 * have no tag. GetId meets IBaseClass by returning the id as text.
 */
using EltaVik.Attributes;
using ZalraVia.Conversions;
using ZalraVia.StringManipulation;
using System.Data;
using System.Runtime.CompilerServices;
using Extensions = ZalraVia.Conversions.Extensions;
using static ZalraVia.Conversions.Extensions;
using static ZalraVia.StringManipulation.Extensions;
using EltaVik.Interfaces;

namespace EltaVik.Entities.AddressEntities
{
    public class AddressCountry : IBaseClass
    {

        #region Properties
        [LookupListProperty(_columnOrder: -1, _isValueMember: true)]
        public int AddressCountryId { get; set; }

        /// <summary>
        /// Returns the id as decimal text; for example, id 42 gives "42".
        /// </summary>
        public string GetId() { return AddressCountryId.ToString(); }

        public string Alpha2 { get; set; } = "";
        [LookupListProperty(_columnOrder: 2)]
        public string Alpha3 { get; set; } = "";
        public string Iso { get; set; } = "";
        [LookupListProperty(_sorted: true, _columnOrder: 1, _isDisplayMember: true)]
        public string Name { get; set; } = "";
        [LookupListProperty(_columnOrder: -1)]
        public string CountryCode { get; set; } = "";
       
        #endregion

        #region SetObjPropertiesByDataReader

        /// <summary>
        /// Reads all six columns by name, so the reader's current row must contain every one of
        /// them. The IDataReader name indexer throws for an unknown column.
        /// </summary>
        public static AddressCountry GetObjByDataReader(IDataReader dr)
        {
            return new AddressCountry
            {
                AddressCountryId = Extensions.ToInt(dr["AddressCountryId"]),
                Alpha2 = Extensions.ToString(dr["Alpha2"]),
                Alpha3 = Extensions.ToString(dr["Alpha3"]),
                Iso = Extensions.ToString(dr["Iso"]),
                Name = Extensions.ToString(dr["Name"]),
                CountryCode = Extensions.ToString(dr["CountryCode"]),
            };
        }
        #endregion
    }
}
