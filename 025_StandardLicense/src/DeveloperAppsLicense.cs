/*
 * Defines the Developer Applications license, which demands an offline lease and runs
 * type-specific checks after a key is parsed. DoExtraValidation branches on Type: trial keys must
 * match this device's UID and fall back to a trial window once their expiry passes, normal keys
 * depend on expiry alone, and other types are invalid. GetVerifierToken supplies the token that
 * parses keys into this type.
 */
using System;
using Licensing_Helper;
using LicenseCheckHelper;

namespace StandardLicense
{
    public class DeveloperAppsLicense : LicenseEntity
    {
        public override bool EnforceOfflineLease => true;

        public DeveloperAppsLicense()
        {
            AppName1 = "Developer Applications";
        }

        public override LicenseStatus DoExtraValidation(out string validationMsg)
        {
            var returnValue = LicenseStatus.Unknown;
            validationMsg = string.Empty;
            switch (Type)
            {
                case LicenseTypes.Trial:
                    // Trial keys are bound to a device: the stored UID must equal the one
                    // generated from AppName1.
                    if (UID == LicenseHandler.GenerateUID(AppName1))
                    {
                        // MinValue and MaxValue mean no expiry; only a real past date leads to the
                        // trial-window check.
                        if (ExpirationDate != DateTime.MinValue && ExpirationDate != DateTime.MaxValue && ExpirationDate < DateTime.Now)
                        {
                            if (TrialStartDate.AddDays(TrialDays) < DateTime.Now)
                            {
                                returnValue = LicenseStatus.LicenseExpired;
                                validationMsg = Properties.Resources.StandardLicense_LicenseExpired;
                            }
                            else
                            {
                                // Moves the expiry to the trial end; e.g. starting at day 0 with
                                // 30 TrialDays and now 10.5 days in, the message shows 19 days, as
                                // Days drops the partial day.
                                ExpirationDate = TrialStartDate.AddDays(TrialDays);
                                returnValue = LicenseStatus.Trial;
                                validationMsg = string.Format(Properties.Resources.StandardLicense_Trial, ( TrialStartDate.AddDays(TrialDays) - DateTime.Now ).Days);
                            }

                        }
                        else
                            returnValue = LicenseStatus.Valid;
                    }
                    else
                    {
                        validationMsg = Properties.Resources.StandardLicense_LicenseNotMatchDevice;
                        returnValue = LicenseStatus.Invalid;
                    }

                    break;
                case LicenseTypes.Normal:
                    // Same no-expiry rule as trials; the message stays empty here even when
                    // expired.
                    returnValue = ( ExpirationDate != DateTime.MinValue && ExpirationDate != DateTime.MaxValue && ExpirationDate < DateTime.Now ) ?
                        LicenseStatus.LicenseExpired :
                        LicenseStatus.Valid;

                    break;
                default:
                    validationMsg = Properties.Resources.StandardLicense_InvalidLicense;
                    returnValue = LicenseStatus.Invalid;
                    break;

            }
            return returnValue;
        }

        public override ILicenseVerifierToken GetVerifierToken()
        {
            return new LicenseVerifierToken();
        }
    }
}
