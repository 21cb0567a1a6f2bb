/*
 * Describes a registered device with its names, UID, type, operating system and active flag, and
 * rebuilds one from a data reader row.
 */
using LicensingAPI_Logic.Enums;
using EltaVik.Attributes;
using EltaVik.Interfaces;
using Conversions = ZalraVia.Conversions;

namespace LicensingAPI_Logic.Entities
{
    public class Device : IDeleteable, IBaseClass
    {
        [ManagerListProperty(300, true, 0, false, false, null)]
        [LookupListProperty(100, true, 0, false, true, false)]
        public string Name { get; set; } = "";
        
        public string FriendlyName { get; set; } = "";
        public string UID { get; set; } = "";
        [LookupListProperty(100, false, -1, true, false, false)]
        public int DeviceId { get; set; }
        /// <summary>
        /// New devices default to Computer and Win; GetObjByDataReader replaces both with the row's
        /// values.
        /// </summary>
        public DeviceTypeEnum DeviceTypeEnumId { get; set; } = DeviceTypeEnum.Computer;
        public OperatingSystemEnum OperatingSystemEnumId { get; set; } = OperatingSystemEnum.Win;
        public bool Active { get; set; } = true;
        /// <summary>
        /// CreationDate has no initializer, so a device built with new holds DateTime.MinValue
        /// until it is set.
        /// </summary>
        public DateTime CreationDate { get; set; }
        
        
        public string GetId()
        {
            return DeviceId.ToString();
        }
        
        public static Device GetObjByDataReader(System.Data.IDataReader dr)
        {
            // The two enum columns are read as integers and cast directly, which C# allows for any
            // int, so a stored 0 or 9 yields an enum value with no defined name rather than an
            // error.
            return new Device()
            {
                Name = Conversions.Extensions.ToString(dr["Name"], "",""),
                Active = Conversions.Extensions.ToBooleanFromDatabase(dr["Active"]),
                UID = Conversions.Extensions.ToString(dr["UID"], "", ""),
                DeviceId = Conversions.Extensions.ToInt(dr["DeviceId"]),
                DeviceTypeEnumId = (DeviceTypeEnum) Conversions.Extensions.ToInt(dr["DeviceTypeEnumId"]),
                OperatingSystemEnumId = (OperatingSystemEnum) Conversions.Extensions.ToInt(dr["OperatingSystemEnumId"]),
                CreationDate = Conversions.Extensions.ToDateTime(dr["CreationDate"], DateTime.Now),
                FriendlyName = Conversions.Extensions.ToString(dr["FriendlyName"], "", ""),
            };
        }
    }
}
