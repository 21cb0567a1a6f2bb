/*
 * Device-license lookup statuses; value 1 is unused, and DeviceIsNotRegistered equals NotExists.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum DeviceLicense_RecordStatusEnum
    {
        NotSpecified = -1,
        Successful = 0,
        Ok = Successful,
        NotExists = 2,
        DeviceIsNotRegistered = NotExists
    }
}
