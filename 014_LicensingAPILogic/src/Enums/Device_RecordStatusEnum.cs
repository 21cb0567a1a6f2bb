/*
 * Status codes for a device lookup; Ok shares Successful's value 0.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum Device_RecordStatusEnum
    {
        NotSpecified = -1,
        Successful = 0,
        Ok = Successful,
        ExistsNotActive = 1,
        NotExists = 2
    }
}
