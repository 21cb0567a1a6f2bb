namespace RestaurantLicense
{
    /// <summary>
    /// Verifier for signed restaurant licence files; supplies the RSA public key and product
    /// details.
    /// </summary>
    public class LicenseVerifierToken : global::Licensing_Helper.LicenseVerifierToken<RestaurantSystemLicense>
    {
        public LicenseVerifierToken()
            : base(RSA_PUBLIC_KEY)
        {
            // APPLICATION_NAME is only filled in here, after the base constructor has run.
            this.StaticVariables.APPLICATION_NAME = this.GetName();
        }

        /// <summary>
        /// Public half of the key pair used to sign licences; changing it makes every existing
        /// licence fail verification.
        /// </summary>
        private const string RSA_PUBLIC_KEY = "MIICCgKCAgEAp7UpuOQbvEKSXOEM7GH17p+QGzfkz+w2StbSO6YWv3jVW5ZLniZFBZS/CpgvaeBnuaAUWUb9hXhi4uO4e/23joVEdGW4LP1xyf5rsEgYvzBsfDE0Ti0ATEq06PrZQp189JgoRykE3XVoKj36WaU9pybDJ15BA9Fr8Vx5ZG2nsWZWv3vkczuHmTwoVELJ4mGLZAbsATRRN/f/i6lvMvCjKYSHRK2B+q+qlJPiu1BfDNvIURUJHZnFoM+8Cv6u7RObY2eS8YH0o59T7Ji4C14HcBkZYF9TKh0Sl/kE5vE0daftv35avpaKu1iloQ1D/rkPIfWCasUz2GYsNNshTO6qT9p1eUhLNJurCAMLSXOJvOHGQu/gUWKwJMtt2GNGFperZdsE6x+CL2dPgD3MPLQfD+RkclMmM3nSRIxeAuPK/cfpfVhNDbkqBuLX5GxX+GtfP5vACnVA2hRLAIVGC87+EzkBQfBV6s9rj5XAlOiWdc/kUcmrRWowggt1XxcItiPIt8JtGP0QZ4ZjGEKFg1WrwD1ZZx1xjtIp3RqRYgbInF2TSdIiBc4hwVt5ky6xtfmVuMo3+2xKgSDF4N63DuOKFxyKqraGyVfyfKbHPkS/syru+3th18g8lyHu8locfMKXiOARWrHx89iPd1p+Ly9WDuyV2NltRUGDRqB+LMDqWnkCAwEAAQ==";
#if NETFRAMEWORK
        public StaticVariables StaticVariables
#else
        public override StaticVariables StaticVariables
#endif
        {
            get { return staticVariables; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly StaticVariables staticVariables = new StaticVariables();

        public override RestaurantSystemLicense ParseLicense(string licenseString, out global::Licensing_Helper.LicenseStatus licStatus, out string validationMsg)
        {
            // Decodes the Base64 licence and checks its signature against this token's public key.
            return LicenseCheckHelper.LicenseHandler.ParseLicenseFromBASE64String<RestaurantSystemLicense>(licenseString, this.RsaPublicKeyString, out licStatus, out validationMsg);
        }
    }
}
