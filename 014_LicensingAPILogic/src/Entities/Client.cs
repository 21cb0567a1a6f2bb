/*
 * Holds one client record with contact, organisation, login and audit fields, and builds it from a
 * data reader row by reading each column by name. The display Name is never stored: it is computed
 * on every read from FirstName, LastName and OrganizationName, so it always matches them. New
 * instances start with empty strings and Active set to true, and the reader factory then assigns
 * every settable field.
 */
using System.Text.Json.Serialization;
using EltaVik.Attributes;
using EltaVik.Interfaces;
using EltaVik.Tokens;
using Conversions = ZalraVia.Conversions;

namespace LicensingAPI_Logic.Entities
{
    public class Client : IDeleteable, IBaseClass
    {
        [LookupListProperty(100, false, -1, true, false, false)] 
        public int ClientId { get; set; }
        
        /// <summary>
        /// JsonIgnore keeps this computed value out of System.Text.Json output, while the
        /// attributes below still expose it by name to merge fields and list views.
        /// </summary>
        [JsonIgnore]
        [MergeField("Name", "Client")]
        [ManagerListProperty(300, true, 0, false, false, null)]
        [LookupListProperty(100, false, 0, false, true, false)]
        public string Name
        {
           get
           {
               string space = " ";
               // FirstName Ann, LastName Lee and OrganizationName Org give "Ann Lee (Org)"; with
               // LastName empty the space separator is still inserted, giving "Ann " with a
               // trailing space, and a null part becomes an empty string instead of throwing.
               return string.Join(space, FirstName ?? "", LastName ?? "") +
                      (string.IsNullOrEmpty(OrganizationName) ? "" : $" ({OrganizationName})");
           }   
           // The setter discards any value, so callers or deserializers assigning Name leave the
           // result unchanged; change the three source fields instead.
           set {}
        }
        public int PostCodeId { get; set; }
        public int CountryId { get; set; } = 0;
        
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        
        public int RegisterBy { get; set; }
        public DateTime RegistrationDate { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModificationDate { get; set; }
        
        public string OrganizationName { get; set; } = "";
        public string OrganizationNumber { get; set; } = "";
        
        [MergeField("Username", "Client")] 
        public string Username { get; set; } = "";
        [MergeField("Address1", "Client")]
        public string Address1 { get; set; } = "";
        [MergeField("Address2", "Client")] 
        public string Address2 { get; set; } = "";
        
        public string PostalCode { get; set; } = "";
        
        [MergeField("PostOffice", "Client")] 
        public string PostOffice { get; set; } = "";
        
        [MergeField("Telephone", "Client")] 
        public string Telephone { get; set; } = "";
        
        [MergeField("Email", "Client")] 
        public string Email { get; set; } = "";
        
        /// <summary>
        /// Password and Salt are copied verbatim from the row like any other string column; nothing
        /// in this class derives one from the other.
        /// </summary>
        public string Password { get; set; } = "";
        public string Salt { get; set; } = "";
        
        /// <summary>
        /// Active defaults to true for objects built with new, but GetObjByDataReader replaces it
        /// with the row's value.
        /// </summary>
        public bool Active { get; set; } = true;
        public string GUID { get; set; } = "";
        public string Description { get; set; } = "";
        
        public string State { get; set; } = "";
        
        public string Mobile { get; set; } = "";

        public string TelCountryCode { get; set; } = "";
        public string MobileCountryCode { get; set; } = "";
        public bool ChangePassword { get; set; }

        
        public int PersonTitleId { get; set; }


        public string GetId()
        {
            return ClientId.ToString();
        }

        public static Client GetObjByDataReader(System.Data.IDataReader dr)
        {
            // Every settable property except Name is read from a column of the same name, so the
            // reader must carry all of these columns; RegistrationDate and ModificationDate pass
            // DateTime.Now as the second ToDateTime argument, and Active and ChangePassword go
            // through the database boolean conversion.
            return new Client()
            {
                ClientId = Conversions.Extensions.ToInt(dr["ClientId"]),
                Address1 = Conversions.Extensions.ToString(dr["Address1"], "", ""),
                Address2 = Conversions.Extensions.ToString(dr["Address2"],"",""),
                PostalCode = Conversions.Extensions.ToString(dr["PostalCode"],"",""),
                PostOffice = Conversions.Extensions.ToString(dr["PostOffice"],"",""),
                CountryId = Conversions.Extensions.ToInt(dr["CountryId"]),
                Telephone = Conversions.Extensions.ToString(dr["Telephone"], "", ""),
                Email = Conversions.Extensions.ToString(dr["Email"], "", ""),
                ModificationDate = Conversions.Extensions.ToDateTime(dr["ModificationDate"], DateTime.Now),
                ChangePassword = Conversions.Extensions.ToBooleanFromDatabase(dr["ChangePassword"]),
                FirstName = Conversions.Extensions.ToString(dr["FirstName"], "", ""),
                Active = Conversions.Extensions.ToBooleanFromDatabase(dr["Active"]),
                GUID = Conversions.Extensions.ToString(dr["GUID"], "",""),
                LastName = Conversions.Extensions.ToString(dr["LastName"], "", ""),
                ModifiedBy = Conversions.Extensions.ToInt(dr["ModifiedBy"]),
                OrganizationName = Conversions.Extensions.ToString(dr["OrganizationName"], "", ""),
                OrganizationNumber = Conversions.Extensions.ToString(dr["OrganizationNumber"],"",""),
                Password = Conversions.Extensions.ToString(dr["Password"],"", ""),
                RegisterBy = Conversions.Extensions.ToInt(dr["RegisterBy"]),
                RegistrationDate = Conversions.Extensions.ToDateTime(dr["RegistrationDate"], DateTime.Now),
                Salt = Conversions.Extensions.ToString(dr["Salt"], "", ""),
                Username = Conversions.Extensions.ToString(dr["Username"],"", ""),
                Description = Conversions.Extensions.ToString(dr["Description"], "", ""),
                Mobile = Conversions.Extensions.ToString(dr["Mobile"], "", ""),
                PersonTitleId = Conversions.Extensions.ToInt(dr["PersonTitleId"]),
                State = Conversions.Extensions.ToString(dr["State"], "", ""),
                PostCodeId = Conversions.Extensions.ToInt(dr["PostCodeId"]),
                MobileCountryCode = Conversions.Extensions.ToString(dr["MobileCountryCode"],"", ""),
                TelCountryCode = Conversions.Extensions.ToString(dr["TelCountryCode"], "", "")
            };
        }
    }
}
