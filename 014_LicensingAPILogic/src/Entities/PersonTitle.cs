/*
 * Describes a person title with a name, description and default flag, and builds it from a
 * database row by reading each column by name. PersonTitleId serves as the lookup value and is
 * returned as text by GetId.
 */
using System.Data;
using EltaVik;
using EltaVik.Interfaces;
using EltaVik.Attributes;
using System.Text.Json.Serialization;
using ZalraVia.Conversions;

namespace LicensingAPI_Logic.Entities
{
    public class PersonTitle : IDeleteable, IBaseClass, IUpdateable
    {
        [LookupListProperty(100, _columnOrder: -1, _isValueMember: true)]
        public int PersonTitleId { get; set; }

        /// <summary>
        /// Unlike Application.Name, Name is not marked as the lookup display member.
        /// </summary>
        [ManagerListProperty(width: 300, sorted: true)]
        [LookupListProperty(100, _columnOrder: 0)]
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";

        public bool IsDefault { get; set; }

        public static PersonTitle GetObjByDataReader(IDataReader dr)
        {
            return new PersonTitle
            {
                PersonTitleId = (((IDataRecord)dr)["PersonTitleId"]).ToInt(),
                Name = (((IDataRecord)dr)["Name"]).ToString("", ""),
                IsDefault = (((IDataRecord)dr)["IsDefault"]).ToBooleanFromDatabase(),
                Description = (((IDataRecord)dr)["Description"]).ToString("", ""),
            };
        }

        public string GetId()
        {
            // An empty format string gives the default integer format, the same as ToString().
            return this.PersonTitleId.ToString("");
        }
    }
}
