/*
 * Defines the restaurant licence record and judges it beyond what the verifier token parses. A
 * trial licence must carry the UID generated from AppName1 and may outlive its expiration date
 * while its trial window lasts. A full licence needs only an unset or unexpired date, and any
 * other type is rejected.
 */
using System;

namespace RestaurantLicense
{
    public class RestaurantSystemLicense : global::Licensing_Helper.LicenseEntity
    {
        public RestaurantSystemLicense()
            : base()
        {
            // GenerateUID is fed this value in the trial check, so a trial licence's UID must
            // match what this name generates.
            this.AppName1 = "Pelreza-Restaurant";
        }
        
        public override global::Licensing_Helper.LicenseStatus DoExtraValidation(out string validationMsg)
        {
            // Every switch branch overwrites this, so Failed is never what gets returned.
            global::Licensing_Helper.LicenseStatus status = global::Licensing_Helper.LicenseStatus.Failed;
            validationMsg = String.Empty;
            switch (this.Type)
            {
                case global::Licensing_Helper.LicenseTypes.Trial:
                    {
                        if (this.UID == global::LicenseCheckHelper.LicenseHandler.GenerateUID(this.AppName1))
                        {
                            // MinValue and MaxValue both mean no expiration, so only a real past
                            // date falls through to the trial-window check; anything else is
                            // Valid.
                            if (!((this.ExpirationDate == DateTime.MinValue) || (this.ExpirationDate == DateTime.MaxValue)) && (this.ExpirationDate < DateTime.Now))
                            // Expired License
                            {
                                // Example: TrialDays 14, started 10 days and some hours ago,
                                // leaves 3 days and some hours, so status is Trial and the message
                                // gets 3, since TimeSpan.Days drops the partial day.
                                if (this.TrialStartDate.AddDays(this.TrialDays) >= DateTime.Now)
                                {
                                    // Moves this instance's ExpirationDate to the end of the trial
                                    // window.
                                    this.ExpirationDate = this.TrialStartDate.AddDays(this.TrialDays);
                                    status = global::Licensing_Helper.LicenseStatus.Trial;
                                    // Expired License But still in the same session user can use the system in Trial manner
                                    validationMsg = String.Format(Properties.Resources.RestaurantLicense_Trial, (this.TrialStartDate.AddDays(this.TrialDays) - DateTime.Now).Days);
                                }
                                else
                                {
                                    status = global::Licensing_Helper.LicenseStatus.Expired;
                                    validationMsg = Properties.Resources.RestaurantLicense_LicenseExpired;
                                }
                            }
                            else
                                status = global::Licensing_Helper.LicenseStatus.Valid;
                        }
                        else
                        {
                            validationMsg = Properties.Resources.RestaurantLicense_LicenseNotMatchDevice;
                            status = global::Licensing_Helper.LicenseStatus.Invalid;
                        }
                    };
                    break;
                case global::Licensing_Helper.LicenseTypes.Full:
                    {
                        // Full licences leave validationMsg empty even when Expired; unset or
                        // sentinel dates count as never expiring.
                        status = (((this.ExpirationDate == DateTime.MinValue) || 
                                  (this.ExpirationDate == DateTime.MaxValue)) || 
                                  (this.ExpirationDate >= DateTime.Now)) ? 
                                    global::Licensing_Helper.LicenseStatus.Valid : 
                                    global::Licensing_Helper.LicenseStatus.Expired;
                    };
                    break;
                default:
                    {
                        validationMsg = Properties.Resources.RestaurantLicense_InvalidLicense;
                        status = global::Licensing_Helper.LicenseStatus.Invalid;
                    };
                    break;
            };
            return status;
        }
        
        public override bool EnforceOfflineLease
        {
            get { return true; }
        }
        
        /// <summary>
        /// Each call builds a new verifier token, whose constructor fills APPLICATION_NAME on its
        /// own StaticVariables.
        /// </summary>
        public override global::Licensing_Helper.ILicenseVerifierToken GetVerifierToken()
        {
            // Needed part to support the Licensing helper
            return new RestaurantLicense.LicenseVerifierToken();
        }
    }
}
