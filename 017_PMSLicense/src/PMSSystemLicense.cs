/*
 * Decides the status of a parsed license from its type, device UID and dates, and hands out the
 * verifier token used to parse it; offline leases are always enforced. Perpetual licenses must
 * match the UID generated on this machine, then pass an expiry check or fall back to a trial
 * window. Subscription licenses only check expiry, and any other type is reported as Stolen.
 */
using System;
using LicenseCheckHelper;
using Licensing_Helper;

namespace PMSLicense;

/// <summary>
/// 系統金鑰核心實作 — 裝置綁定的永久授權（含試用期）與訂閱授權的到期檢查，並強制 Offline 租約。
/// </summary>
public class PMSSystemLicense : LicenseEntity
{
    public override bool EnforceOfflineLease => true;

    public PMSSystemLicense()
    {
        // GenerateUID in DoExtraValidation takes AppName1 as its input, so this value feeds the
        // device match.
        AppName1 = "Rho-PMS";
    }

    public override LicenseStatus DoExtraValidation(out string validationMsg)
    {
        LicenseStatus licenseStatus = LicenseStatus.Invalidated;
        validationMsg = string.Empty;
        switch(Type){
            case LicenseTypes.Perpetual:
                if (UID == LicenseHandler.GenerateUID(AppName1))
                {
                    // MinValue or MaxValue means no expiry date was set, and the license counts as
                    // valid.
                    if ((ExpirationDate == DateTime.MinValue || ExpirationDate == DateTime.MaxValue) || ExpirationDate >= DateTime.Now)
                        licenseStatus = LicenseStatus.Valid;
                    else if (TrialStartDate.AddDays(TrialDays) >= DateTime.Now)
                    {
                        // The expiry is replaced with the trial end, so callers reading
                        // ExpirationDate see when the trial stops.
                        ExpirationDate = TrialStartDate.AddDays((double)TrialDays);
                        licenseStatus = LicenseStatus.Trial;
                        // TimeSpan.Days truncates, so 3.9 days remaining is reported as 3.
                        validationMsg = string.Format(Properties.Resources.PMSLicense_Trial, (TrialStartDate.AddDays(TrialDays) - DateTime.Now).Days);
                    }
                    else
                    {
                        licenseStatus = LicenseStatus.Expired;
                        validationMsg = Properties.Resources.PMSLicense_LicenseExpired;
                    }
                }
                else
                {
                    validationMsg = Properties.Resources.PMSLicense_LicenseNotMatchDevice;
                    licenseStatus = LicenseStatus.Stolen;
                }
                break;
            case LicenseTypes.Subscription:
                // No message is set here, so an expired subscription returns an empty
                // validationMsg.
                licenseStatus = (ExpirationDate == DateTime.MinValue || ExpirationDate == DateTime.MaxValue) || ExpirationDate >= DateTime.Now
                    ? LicenseStatus.Valid : LicenseStatus.Expired;
                break;
            default:
                validationMsg = Properties.Resources.PMSLicense_InvalidLicense;
                licenseStatus = LicenseStatus.Stolen;
                break;
        }
        return licenseStatus;
    }

    public override ILicenseVerifierToken GetVerifierToken() => new LicenseVerifierToken();
}
