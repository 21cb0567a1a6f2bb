/*
 * Describes a licensed application and builds instances from database rows. GetObjByDataReader
 * reads each column by name through the conversion helpers, and GetId returns ApplicationId as
 * text. The attributes mark ApplicationId as the lookup value and Name as the lookup display text.
 * Name is also shown sorted in manager lists.
 */
using System.Data;
using EltaVik;
using EltaVik.Interfaces;
using EltaVik.Attributes;
using System.Text.Json.Serialization;
using ZalraVia.Conversions;
using LicensingAPI_Logic.Enums;

namespace LicensingAPI_Logic.Entities
{
    public class Application : IDeleteable, IBaseClass, IUpdateable
    {
        [LookupListProperty(100, _columnOrder: -1, _isValueMember: true)]
        public int ApplicationId { get; set; }

        [ManagerListProperty(width: 300, sorted: true)]
        [LookupListProperty(100, _columnOrder: 0, _isDisplayMember: true)]
        public string Name { get; set; } = "";
        
        public string SupportEmail { get; set; } = "";
        public string SupportTelephone { get; set; } = "";
        public string Description { get; set; } = "";
        public string SupportTelephoneCountryCode { get; set; } = "";
        
        public LicenseSchema LicensingSchema { get; set; }
        public bool PublicReleaseAccessEnabled { get; set; }

        /// <summary>
        /// Alias that reads and writes PublicReleaseAccessEnabled. JsonIgnore keeps it out of
        /// serialized payloads, so the value appears there only once.
        /// </summary>
        [Obsolete("Use PublicReleaseAccessEnabled.")]
        [JsonIgnore]
        public bool ShowDownloadLinks
        {
            get => PublicReleaseAccessEnabled;
            set => PublicReleaseAccessEnabled = value;
        }

        public string GetId()
        {
            return this.ApplicationId.ToString();
        }

        /// <summary>
        /// Each named column must exist in the reader or the indexer fails. The stored integer for
        /// LicensingSchema is cast to the enum as it is.
        /// </summary>
        public static Application GetObjByDataReader(IDataReader dr)
        {
            return new Application
            {
                Name = (((IDataRecord)dr)["Name"]).ToString("", ""),
            
                ApplicationId = (((IDataRecord)dr)["ApplicationId"]).ToInt(),

                SupportEmail = (((IDataRecord)dr)["SupportEmail"]).ToString("", ""),
                SupportTelephone = (((IDataRecord)dr)["SupportTelephone"]).ToString("", ""),
                Description = (((IDataRecord)dr)["Description"]).ToString("", ""),
                SupportTelephoneCountryCode = (((IDataRecord)dr)["SupportTelephoneCountryCode"]).ToString("", ""),

                LicensingSchema = (LicenseSchema)(((IDataRecord)dr)["LicensingSchema"]).ToInt(),
                PublicReleaseAccessEnabled = (((IDataRecord)dr)["PublicReleaseAccessEnabled"]).ToBooleanFromDatabase(),
            };
        }
    }
}
