namespace Licensing_Helper
{
    /// <summary>
    /// Outcome of reading a licence. Names that mean one status share one value, so a product that
    /// answers Licensed or TrialAccepted gives what the licence check accepts (Valid, Trial).
    /// </summary>
    public enum LicenseStatus
    {
        Unknown = 0,
        Valid = 1,
        Licensed = Valid,
        Trial = 2,
        TrialAccepted = Trial,
        TrialNotExpired = Trial,
        Expired = 3,
        LicenseExpired = Expired,
        TrialExpired = Expired,
        Invalid = 4,
        InvalidLicense = Invalid,
        LicenseNotValid = Invalid,
        Invalidated = 5,
        Stolen = 6,
        Failed = 7,
        Empty = 8,
        LicenseNotValidAnymore = 9,
        LastVisitExpired = 10,
        Submitted = 11,
        OverwriteLicense = 12,
        ServerConnectionErrorCoundNotVerifyLastVisitDate = 13
    }
}
