/*
 * Links one device to one license, storing the license string and visit dates, and offers a DTO
 * that adds the device's own columns for joined reads. Both factories read every column by name,
 * and because object initializers run after the constructor, row values replace the constructor
 * defaults. DeviceLicenseDto hides the base factory rather than overriding it, so the static type
 * named at the call site decides which one runs.
 */
using LicensingAPI_Logic.Enums;
using EltaVik.Interfaces;
using Conversions = ZalraVia.Conversions;

namespace LicensingAPI_Logic.Entities
{
    public class DeviceLicense : IDeleteable, IBaseClass
    {
        public int DeviceLicenseId { get; set; }
        public int DeviceId { get; set; }
        public int LicenseId { get; set; }
        
        public int MaxAllowedDaysNotToVisit { get; set; }
        public string LicenseString { get; set; } = "";
        
        public DateTime RegistrationDate { get; set; }
        public DateTime LastVisitDate { get; set; }

        public DeviceLicense()
        {
            // A new link allows 30 days without a visit and stamps both LastVisitDate and
            // RegistrationDate with the current local time, read separately, so the two can differ
            // by a few ticks.
            MaxAllowedDaysNotToVisit = 30;
            LastVisitDate = DateTime.Now;
            RegistrationDate = DateTime.Now;
        }
        
        public string GetId()
        {
            return DeviceLicenseId.ToString();
        }
        
        public static DeviceLicense GetObjByDataReader(System.Data.IDataReader dr)
        {
            return new DeviceLicense()
            {
                DeviceLicenseId = Conversions.Extensions.ToInt(dr["DeviceLicenseId"]),
                DeviceId = Conversions.Extensions.ToInt(dr["DeviceId"]),
                LicenseId = Conversions.Extensions.ToInt(dr["LicenseId"]),
                MaxAllowedDaysNotToVisit = Conversions.Extensions.ToInt(dr["MaxAllowedDaysNotToVisit"]),
                LastVisitDate = Conversions.Extensions.ToDateTime(dr["LastVisitDate"], DateTime.Now),
                RegistrationDate = Conversions.Extensions.ToDateTime(dr["RegistrationDate"], DateTime.Now),
                LicenseString = Conversions.Extensions.ToString(dr["LicenseString"], "", ""),
            };
        }
    }

    /// <summary>
    /// Because it inherits from DeviceLicense, every DTO also runs the base constructor, so the
    /// license defaults apply before the initializer below.
    /// </summary>
    public class DeviceLicenseDto : DeviceLicense
    {
        public string Name { get; set; } = "";
        public string FriendlyName { get; set; } = "";
        public string UID { get; set; } = "";
        public bool Active { get; set; } = true;
        /// <summary>
        /// Unlike in Device, these enum properties have no initializer, so a DTO built with new
        /// holds 0, which neither enum defines.
        /// </summary>
        public DeviceTypeEnum DeviceTypeEnumId { get; set; }
        public OperatingSystemEnum OperatingSystemEnumId { get; set; }
        public DateTime CreationDate { get; set; }
        
        public new static DeviceLicenseDto GetObjByDataReader(System.Data.IDataReader dr)
        {
            // The reader must supply both the device columns and the device-license columns, as a
            // joined row would; the enum casts accept any integer without checking it.
            return new DeviceLicenseDto()
            {
                Name = Conversions.Extensions.ToString(dr["Name"], "",""),
                Active = Conversions.Extensions.ToBooleanFromDatabase(dr["Active"]),
                UID = Conversions.Extensions.ToString(dr["UID"], "", ""),
                DeviceId = Conversions.Extensions.ToInt(dr["DeviceId"]),
                DeviceTypeEnumId = (DeviceTypeEnum) Conversions.Extensions.ToInt(dr["DeviceTypeEnumId"]),
                OperatingSystemEnumId = (OperatingSystemEnum) Conversions.Extensions.ToInt(dr["OperatingSystemEnumId"]),
                CreationDate = Conversions.Extensions.ToDateTime(dr["CreationDate"], DateTime.Now),
                FriendlyName = Conversions.Extensions.ToString(dr["FriendlyName"], "", ""),
                LastVisitDate = Conversions.Extensions.ToDateTime(dr["LastVisitDate"], DateTime.Now),
                LicenseString = Conversions.Extensions.ToString(dr["LicenseString"], "", ""),
                MaxAllowedDaysNotToVisit = Conversions.Extensions.ToInt(dr["MaxAllowedDaysNotToVisit"]),
                DeviceLicenseId = Conversions.Extensions.ToInt(dr["DeviceLicenseId"]),
                LicenseId = Conversions.Extensions.ToInt(dr["LicenseId"]),
                RegistrationDate = Conversions.Extensions.ToDateTime(dr["RegistrationDate"], DateTime.Now)
               
            };
        }
    }
}
