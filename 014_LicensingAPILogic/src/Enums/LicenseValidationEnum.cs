namespace LicensingAPI_Logic.Enums
{
    /// <summary>
    /// Result codes for license checks. Once persisted or sent, the numbers must stay stable.
    /// </summary>
    public enum LicenseValidationEnum
    {
        NotSpecified = -1,
        Successful = 0,
        UserLogin_NotAuthorized = 1,
        Client_NotValid = 2,
        Device_NotValid = 3,
        License_NotValid = 4,
        DeviceLicense_NotValid = 5,
        ErrorCatched = 6,
        LicenseString_NotValid = 7,
        MaxNumberOfDevicesReached = 8,
    }
}
