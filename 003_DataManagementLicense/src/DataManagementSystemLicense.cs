/*
 * Validates a parsed license for this product according to its type. A trial license must match
 * this device's UID and still fall within its expiration date or its trial window. A perpetual
 * license only needs a date that has not passed, and any other type is invalid. The parsing and
 * public-key check happen through the verifier token that GetVerifierToken returns.
 */
using System;
using Licensing_Helper;
using DataManagementLicense.Properties;
using LicenseCheckHelper;

namespace DataManagementLicense
{
    public class DataManagementSystemLicense : LicenseEntity
    {
        #region Overridden Methods

        /// <summary>
        /// Returns true for every instance, whatever the license data holds.
        /// </summary>
        public override bool EnforceOfflineLease => true;


        public DataManagementSystemLicense()
        {
            // The trial check passes this name to LicenseHandler.GenerateUID to derive the UID
            // compared with the license's UID.
            AppName1 = "Data Management System";
        }        

        public override LicenseStatus DoExtraValidation(out string validationMsg)
        {
            // Starts as Invalid and is reassigned on every branch below.
            var status = LicenseStatus.Invalid;
            validationMsg = string.Empty;
            switch (Type)
            {
                    case LicenseTypes.Trial:
                        // A UID mismatch sends the trial to the device-mismatch message, whatever
                        // its dates are.
                        if (UID == LicenseHandler.GenerateUID(AppName1))
                        {
                            // MinValue and MaxValue both count as never expiring, so a license
                            // with no expiration date set is Licensed.
                            if (ExpirationDate == DateTime.MinValue || 
                                ExpirationDate == DateTime.MaxValue || 
                                ExpirationDate >= DateTime.Now)
                            {
                                status = LicenseStatus.Licensed;
                            }
                            else if ((TrialStartDate.AddDays(TrialDays)) >= DateTime.Now)
                            {
                                // trial is not expired
                                // extend the expiration date by adding trial Days to start date
                                ExpirationDate = TrialStartDate.AddDays(TrialDays);
                                // This branch also overwrites ExpirationDate on the license
                                // object, so the caller sees the trial end as its expiry.
                                status = LicenseStatus.TrialAccepted;
                                // TimeSpan.Days truncates: with 30 trial days started 20.5 days
                                // ago, 9.5 days remain and the message shows 9.
                                validationMsg = string.Format(Resources.DataManagementSystemLicense_Trial,
                                    TrialStartDate.AddDays(TrialDays).Subtract(DateTime.Now).Days);
                            }
                            else
                            {
                                status = LicenseStatus.Expired;
                                validationMsg = Resources.DataManagementSystemLicense_LicenseExpired;
                            }
                        }
                        else
                        {
                            validationMsg = Resources.DataManagementSystemLicense_LicenseNotMatchDevice;
                            status = LicenseStatus.Invalid;; // Not matched the UID
                        }
                        break;

                    // Perpetual licenses skip the UID check and use only the expiration rule.
                    case LicenseTypes.Perpetual:
                        if (ExpirationDate == DateTime.MinValue ||
                            ExpirationDate == DateTime.MaxValue ||
                            ExpirationDate >= DateTime.Now)
                        {
                            status = LicenseStatus.Licensed;
                        }
                        else
                        {
                            status = LicenseStatus.Expired;
                            validationMsg = Resources.DataManagementSystemLicense_LicenseExpired;
                        }
                        break;

                default:
                    validationMsg = Resources.DataManagementSystemLicense_InvalidLicense;
                    status = LicenseStatus.Invalid;
                    break;
            }

            return status;
        }

        /// <summary>
        /// A new token is created on each call, and its constructor sets APPLICATION_NAME.
        /// </summary>
        public override ILicenseVerifierToken GetVerifierToken()
        {
            return new LicenseVerifierToken();
        }

        #endregion
    }
}
