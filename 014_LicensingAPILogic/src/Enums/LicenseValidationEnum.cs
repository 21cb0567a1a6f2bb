/*
 * Result codes for license validation, with 0 meaning valid and higher numbers naming the check
 * that failed. Every code except NotSpecified and ErrorCatched has two names for one value, so
 * either spelling compares equal.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum LicenseValidationEnum
    {
        NotSpecified = -1,
        Successful = 0,
        Valid = Successful,
        UserLogin_NotAuthorized = 1,
        NotAuthorized = UserLogin_NotAuthorized,
        Client_NotValid = 2,
        ClientNotValid = Client_NotValid,
        Device_NotValid = 3,
        DeviceNotValid = Device_NotValid,
        License_NotValid = 4,
        LicenseNotValid = License_NotValid,
        DeviceLicense_NotValid = 5,
        DeviceLicenseNotValid = DeviceLicense_NotValid,
        ErrorCatched = 6,
        LicenseString_NotValid = 7,
        LicenseStringNotValid = LicenseString_NotValid,
        MaxNumberOfDevicesReached = 8,
        MaxDeviceReached = MaxNumberOfDevicesReached,
    }
}
