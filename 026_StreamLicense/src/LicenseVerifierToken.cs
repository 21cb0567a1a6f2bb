using Licensing_Helper;

namespace StreamLicense {
	public class LicenseVerifierToken : LicenseVerifierToken<StreamSystemLicense> {
		/// <summary>
		/// Issued licences are checked against this key, so changing it rejects every licence
		/// signed for the old one.
		/// </summary>
		const string RSA_PUBLIC_KEY = "MIICCgKCAgEAt5UTARI1nI7WMYWx7PhLnhDqnwK0VtVxcQQT2+JSUwFtlymRC1IHRHOivQrwDj8wVmnOLkGikc+Sl19TTOIY9hsOaMNQHAGUJKSaPJIuCuccDzTo3xbQLyN6if2RQVdMkn775fdb0O8VpsNIxKBm3WAqBTR4GvRJGDH4kGuYF8Y75oYxL5pnOZQg7bZxo+AQqT3qSKXRj15DzqzLZXeM9ziaI9WzQyGuioqK2CMMzgAFMFOA6B6yUyVwqaZJoCaXnpZ0NnJgwR3jBXUfGqLJWwPhkFuYu9qAOaCC9fgDNmtSArMx8+FHHK323h3xO9WzOjvqOIRHaiQocVf3Njb6dGbwouo2hfcaKHYy9ww5Mw3Fq+mL4zYwmuvOxpi/DRnLjhr9F2t3GmBeQ8VrNmg5IDFL2In3z5WOruoi2UFVina0n/h/ttF5lLssoahcSVBhK8gTY6n8d/j/i2yBDi5Airht0IcBTTJOVfHqRT1OQ2cGAVjvpu+Kt9iJE+rMFmAH4Xg3/44mRamo5v+/Sjr/miRbqpHE6mQuRl8anM5AQesZNvitD+0aGOrKimQWRt4cIfP/wProbloCZC9W/5kR/dvOHUiqkwpjtL5h5o0cDGOAYZ1oeAPFRKMcWYNwzDzFeyCcuO2fXgo6tPPmTtlOZAaPmELqR7YYygp96aH2mkUCAwEAAQ==";
		
		public LicenseVerifierToken() : base(RSA_PUBLIC_KEY) {
			// Instance initializers run before the base constructor, so StaticVariables is already
			// set here. APPLICATION_NAME has no default and gets its value only here.
			StaticVariables.APPLICATION_NAME = GetName();
		}
		
#if NETFRAMEWORK
		public StaticVariables StaticVariables { get; } = new StaticVariables();
#else
		public override StaticVariables StaticVariables { get; } = new StaticVariables();
#endif
		
		public override StreamSystemLicense ParseLicense(string licenseString, out LicenseStatus licStatus, out string validationMsg) {
			return LicenseCheckHelper.LicenseHandler.ParseLicenseFromBASE64String<StreamSystemLicense>(licenseString, RsaPublicKeyString, out licStatus, out validationMsg);
		}
	}
}
