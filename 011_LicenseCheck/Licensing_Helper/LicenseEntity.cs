using System;

namespace Licensing_Helper
{
    /// <summary>
    /// The fields of a signed licence. Each product derives from it and adds its own rules in
    /// DoExtraValidation.
    /// </summary>
    public abstract class LicenseEntity
    {
        [ShowInLicenseInfo(true, "Application")]
        public string AppName1 { get; set; } = "";

        [ShowInLicenseInfo(false, "Application Id")]
        public int ApplicationId { get; set; }

        [ShowInLicenseInfo(true, "Device UID")]
        public string UID { get; set; } = "";

        [ShowInLicenseInfo(true, "License Type")]
        public LicenseTypes Type { get; set; }

        [ShowInLicenseInfo(true, "Expiration Date")]
        public DateTime ExpirationDate { get; set; }

        [ShowInLicenseInfo(false, "Trial Start Date")]
        public DateTime TrialStartDate { get; set; }

        [ShowInLicenseInfo(false, "Trial Days")]
        public int TrialDays { get; set; }

        [ShowInLicenseInfo(true, "Created")]
        public DateTime CreateDateTime { get; set; }

        public DateTime IssuedAtUtc { get; set; }
        public DateTime OfflineValidUntilUtc { get; set; }

        /// <summary>
        /// Days the licence stays valid without a check-in when no OfflineValidUntilUtc is given.
        /// </summary>
        public int MaxAllowedLicenseValidWithoutCheckIn { get; set; }

        public virtual bool EnforceOfflineLease => false;

        public abstract LicenseStatus DoExtraValidation(out string validationMsg);

        public abstract ILicenseVerifierToken GetVerifierToken();
    }
}
