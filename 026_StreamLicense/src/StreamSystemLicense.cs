/*
 * Defines this system's licence entity and its extra checks. A trial licence must carry this
 * device's UID, and then passes on an open or future expiry or an unexpired trial window. A server
 * licence passes only on an open or future expiry.
 */
using System;
using Licensing_Helper;

namespace StreamLicense {
	public class StreamSystemLicense : LicenseEntity {

		public override bool EnforceOfflineLease => true;
		
		public StreamSystemLicense() {
			AppName1 = "STREAM";
		}
		
		public override LicenseStatus DoExtraValidation(out string validationMsg) {
			var licStatus = LicenseStatus.InvalidLicense;
			
			validationMsg = string.Empty;
			
			switch (Type) {
				case LicenseTypes.Trial:
					if (UID == LicenseCheckHelper.LicenseHandler.GenerateUID(AppName1)) {
						// MinValue and MaxValue both mean the licence has no expiry date.
						if (ExpirationDate == DateTime.MinValue || ExpirationDate == DateTime.MaxValue || ExpirationDate >= DateTime.Now) 
							licStatus = LicenseStatus.Valid;
						else if (TrialStartDate.AddDays(TrialDays) >= DateTime.Now) {
							// Storing the end date lets callers read when the trial stops; the day
							// count truncates, so 4.9 days left shows as 4.
							ExpirationDate = TrialStartDate.AddDays(TrialDays);
							licStatus = LicenseStatus.TrialNotExpired;
							validationMsg = string.Format(Properties.Resources.StreamLicense_Trial, (TrialStartDate.AddDays(TrialDays) - DateTime.Now).Days); 
						}
						else {
							licStatus = LicenseStatus.TrialExpired;
							validationMsg = Properties.Resources.StreamLicense_LicenseExpired; 
						}
					}
					else {
						validationMsg = Properties.Resources.StreamLicense_LicenseNotMatchDevice;
						licStatus = LicenseStatus.InvalidLicense;
					}
					
					break;
				case LicenseTypes.Server:
					// An expired server licence reports TrialExpired and leaves the message empty.
					licStatus = !(ExpirationDate == DateTime.MinValue || ExpirationDate == DateTime.MaxValue || ExpirationDate >= DateTime.Now) ? LicenseStatus.TrialExpired : LicenseStatus.Valid;
					break;
				default:
					validationMsg = Properties.Resources.StreamLicense_InvalidLicense;
					licStatus = LicenseStatus.InvalidLicense;
					break;
			}
			
			return licStatus;
		}

		
		public override ILicenseVerifierToken GetVerifierToken() {
			return new LicenseVerifierToken();
		}
	}
}
