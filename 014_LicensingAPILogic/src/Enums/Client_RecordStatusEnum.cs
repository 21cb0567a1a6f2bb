/*
 * Status codes for a client lookup; Ok is another name for Successful.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum Client_RecordStatusEnum
    {
        NotSpecified = -1,
        Successful = 0,
        Ok = Successful,
        ExistsNotActive = 1,
        NotExists = 2
    }
}
