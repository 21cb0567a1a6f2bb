using Licensing_Helper;
using LicenseCheckHelper;

namespace DataManagementLicense
{
    /// <summary>
    /// Binds the product license type to the vendor public key used to verify signed license
    /// strings.
    /// </summary>
    public class LicenseVerifierToken : LicenseVerifierToken<DataManagementSystemLicense>
    {
        /// <summary>
        /// APPLICATION_NAME is set in the constructor, because the property initializer leaves it
        /// unset.
        /// </summary>
        public LicenseVerifierToken() : 
            base(
                RSA_PUBLIC_KEY
            ) 
        {
            // setting the static variables for License library
            StaticVariables.APPLICATION_NAME = GetName();
        }

#if NETFRAMEWORK
        public StaticVariables StaticVariables { get; } =
#else
        public override StaticVariables StaticVariables { get; } =
#endif
            new StaticVariables();

        /// <summary>
        /// The license string is Base64 and is checked against RsaPublicKeyString; status and
        /// message come from the helper.
        /// </summary>
        public override DataManagementSystemLicense ParseLicense(string licenseString, out LicenseStatus licStatus,
            out string validationMsg)
        {
            var license =
                LicenseHandler.ParseLicenseFromBASE64String<DataManagementSystemLicense>
                (licenseString, RsaPublicKeyString, out licStatus, out validationMsg);

            return license;
        }
        #region Security Keys

        /// <summary>
        /// Base64 RSA public key. Changing it rejects every license signed with the matching
        /// private key.
        /// </summary>
        private const string RSA_PUBLIC_KEY =
                    "MIICCgKCAgEAug5sSJiOiOm4P8gE76GU802X3muyJ8HA2JsE1lSOnrupTPKsTSahpSvHIGPrp4y+YwT+iTVwvIZChD9VjvmREY8y23M152hQFdXxyLfKjuirqS2i/J+aVnNifk7UBfEs6CjSrJ/K8Wwkg/c5LvwFq+9F1EDG2kz2yCiUIvPeOQ7Znk3f97ShSvEPUGEkaE2siwaqWvT1Z+idhZVvULiuEa5w8gH7fcaaAh1U29wsa0g5i0CDXoyOu2iuNurQIwJ/wXfTITAi5KAiuODe9B4ARlJ9R786Bq8N2tHTqH9PMfCaeV0zdd1Fwy8II6LAUO1B8aQ9ycOzt0JbqatPPUT8/cW/q3owsNudQhWHvt1NJMfCQ3+hx+eg0SbbFM2wJxa2YQB2KQ5QcM0K5mX5GWfEEyThDjr+qAbk8vk60aAWGxh5h9q6tYEUHIamOAnXgXTtkITUNb5KAbL52T0L4k35zzglahupKMTBfaI+Za7ermS2s6ZlNefIVvCL4ZRZxMEMLX66Fh2KR9m4X5BjhuIAd2HaXo3tmr7rDXHLXcCd/d2Pvor7WjSOZwmVi19BO/v0wmhceeSOzNhCWB6r1rf7eBeAyWDQOZjlaaTHMlFUnJI3aUg5q1jyQ5HOMCdDSWtUGtCVbO2fOloJYvwYx2xBTcfEGQocM0DZ5w7ZFXaOpvUCAwEAAQ==";

        #endregion


    }
}
