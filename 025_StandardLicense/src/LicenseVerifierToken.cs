using Licensing_Helper;
using LicenseCheckHelper;

namespace StandardLicense
{
    /// <summary>
    /// Binds the generic verifier to DeveloperAppsLicense so parsed keys come back as that type.
    /// </summary>
    public class LicenseVerifierToken : LicenseVerifierToken<DeveloperAppsLicense>
    {
        /// <summary>
        /// Public half only; it can check signatures on license keys but cannot create them.
        /// </summary>
        private const string RSA_PUBLIC_KEY = "MIICCgKCAgEAn7Cb6wbrqoDZ5e0aGK2uYC8jpmBk04OduFcXtNmqS6yOWdOs+zc6vVO+PZliTJUsDfVdtbaGtcPQK2WNYl30h8ZSO1lqXcOrZzG7R3bA7B3s1WOq4EEUBJ+C8bRDa4qJ90QlLHW44cEUm+ZESoDxBCqKdXlYBd+3xAQc9TcOBIRnUXW2lSv7oeQM63vDH8amZ4CAnlaAnIG+ztxsEQDJHRFbR64S6Yfqxd5PwV5xv54Pz+7mInskJvQHPz5TcFnYZyQz5YXVTQEgajfwEu/33m1NzprmfqYf5fHit5Hr6rteB5i5yTl2WHiWuMmCC72GCqBU2ZJSo/xTyfXajpRoiLLCuwzLIEnYFvrv+6dX+Iq0ny+BCtyMQl6U6qsgCT5U8Up2irG/JPZEvNE17GoOuY7VgQ2cIPgmnM67mOiKjNLCzLVGJ/CO3e/BnW86aVh6rWu04Q0AL9NWPLw6wPx5JxE0WbBdlF52BDyI3ybjh6ySB22dqHuev7Nxa5tYg5sJiVNer1UIkpQTLkhLO0pCdqSqPxcim8W+xAzwp8T/ZwKH7wxYM4wzOxC5IOvAgscXviW5fnmMQBKxCzqcMuEIyX5VLANImN7qWOQrgzNjEtpxatnCMclMVMw9YAflWY+LCz+LE5JFhnDT3e7f87H0oOtzs6bMq8jJNoiDSFw7CYUCAwEAAQ==";
        private readonly StaticVariables StaticVariables1 = new StaticVariables();

        public LicenseVerifierToken()
            : base(RSA_PUBLIC_KEY)
        {
            // Runs after the field initializer, so the StaticVariables1 instance already exists
            // and receives the name.
            StaticVariables.APPLICATION_NAME = GetName();
        }

#if NETFRAMEWORK
        public StaticVariables StaticVariables => StaticVariables1;
#else
        public override StaticVariables StaticVariables => StaticVariables1;
#endif

        public override DeveloperAppsLicense ParseLicense(string licenseString, out LicenseStatus licStatus,
            out string validationMsg)
        {
            // Both out parameters are always assigned by the helper, so callers get a status and
            // message even when parsing fails.
            return LicenseHandler.ParseLicenseFromBASE64String<DeveloperAppsLicense>(licenseString, RsaPublicKeyString,
                out licStatus, out validationMsg);
        }
    }
}
