/*
 * License lookup statuses; Ok, Active and Successful are all 0, while ActiveExpired is another
 * name for ExistsActiveExpired at 3.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum License_RecordStatusEnum
    {
        NotSpecified = -1,
        Successful = 0,
        Ok = Successful,
        Active = Successful,
        ExistsNotActive = 1,
        NotExists = 2,
        ExistsActiveExpired = 3,
        ActiveExpired = ExistsActiveExpired,
        ApplicationNotExists = 4,
        ApplicationExistsNotActive = 5
    }
}
