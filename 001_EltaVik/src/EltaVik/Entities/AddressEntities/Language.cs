/*
 * Models a language row with abbreviation, name and a default flag, filled from a data reader by
 * column name. IsDefault satisfies IHasDefault. The lookup tags make LanguageId the value member
 * and Name the sorted display member at width 200, with Abbr as a 50-wide column in order 1.
 */
using EltaVik.Attributes;
using EltaVik.Interfaces;
using ZalraVia.Conversions;
using ZalraVia.StringManipulation;
using System.Data;
using System.Text.Json.Serialization;
using Extensions = ZalraVia.Conversions.Extensions;
using static ZalraVia.Conversions.Extensions;
using static ZalraVia.StringManipulation.Extensions;

namespace EltaVik.Entities.AddressEntities
{
    public class Language : IBaseClass, IHasDefault
    {
        #region Properties
        /// <summary>
        /// "caption"
        /// IdAndDescriptionListItem: Value
        /// </summary>
        [LookupListProperty(_columnOrder: -1, _isValueMember: true)]
        public int LanguageId { get; set; }

        [LookupListProperty(_width: 50, _columnOrder: 1)]
        public string Abbr { get; set; } = "";

        /// <summary>
        /// "caption"
        /// </summary>
        [LookupListProperty(_width: 200, _sorted: true, _columnOrder: 2, _isDisplayMember: true)]
        public string Name { get; set; } = "";

        public bool IsDefault { get; set; } = false;

        public string GetId() { return LanguageId.ToString(); }
        #endregion
        #region SetObjPropertiesByDataReader
        /// <summary>
        /// IsDefault is converted with ToBooleanFromDatabase; the other columns go through ToString
        /// or ToInt.
        /// </summary>
        public static Language GetObjByDataReader(IDataReader dr)
        {
            return new Language
            {
                Abbr = Extensions.ToString(dr["Abbr"]),
                IsDefault = Extensions.ToBooleanFromDatabase(dr["IsDefault"]),
                LanguageId = Extensions.ToInt(dr["LanguageId"]),
                Name = Extensions.ToString(dr["Name"]),
            };
        }
        #endregion
    }
}
