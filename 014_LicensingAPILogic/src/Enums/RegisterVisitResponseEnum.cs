namespace LicensingAPI_Logic.Enums
{
    /// <summary>
    /// Result of recording a visit. The code tells which check failed first, and 0 means the visit
    /// was recorded.
    /// </summary>
    public enum RegisterVisitResponseEnum
    {
        SuccessfullyRegistered = 0,
        Valid = SuccessfullyRegistered,
        Success = SuccessfullyRegistered,
        GuidNotExists = 1,
        ApplicationNotExists = 2,
        LicenseNotExists_ForClient = 3,
        DeviceNotRegistered_ClientHasValidLicense = 4,
        DeviceNotRegistered_ClientNoValidLicense = 5,
        LicenseNotExists_ForDevice = 6,
        NotValidLicenseExists = 7,
        ClientNotActive = 8,
        ApplicationNotActive = 9,
        ClientLicenseExpired = 10,
        UnknownProblem = 11,
        // Set by the client only: the request did not reach the server, or had no licence string.
        ERROR_WEB_REQUEST = 12,
        LICENSESTRING_EMPTY = 13
    }
}
