/*
 * Models a state row that carries its country id and is built from a data reader by column name;
 * GetId returns the state id as text. Name and ShortState carry result-list column settings, and
 * the ids carry none.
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
    public class AddressState : IBaseClass
    {
        #region Properties
        public int AddressStateId { get; set; }

        /// <summary>
        /// Width 200, sorted, column order 1. ShortState below gets width 100 with order 0 and no
        /// sorting.
        /// </summary>
        [ManagerListProperty(200, true, columnOrder: 1)]
        public string Name { get; set; } = "";

        [ManagerListProperty(100)]
        public string ShortState { get; set; } = "";

        public int AddressCountryId { get; set; }
        public string GetId() { return AddressStateId.ToString(); }
        #endregion

        #region SetObjPropertiesByDataReader

        /// <summary>
        /// Maps four columns by name, and each column must be present in the reader's row.
        /// </summary>
        public static AddressState GetObjByDataReader(IDataReader dr)
        {
            return new AddressState
            {
                AddressCountryId = Extensions.ToInt(dr["AddressCountryId"]),
                Name = Extensions.ToString(dr["Name"]),
                AddressStateId = Extensions.ToInt(dr["AddressStateId"]),
                ShortState = Extensions.ToString(dr["ShortState"])
            };
        }
        #endregion
    }
}
