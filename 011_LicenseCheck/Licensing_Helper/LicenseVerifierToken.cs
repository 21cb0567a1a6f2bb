namespace Licensing_Helper
{
    /// <summary>
    /// Base of each product's verifier: holds the product's RSA public key (base64 PKCS#1) and names
    /// the product after its licence's AppName1.
    /// </summary>
    public abstract class LicenseVerifierToken<T> : ILicenseVerifierToken where T : LicenseEntity, new()
    {
        protected LicenseVerifierToken(string rsaPublicKey)
        {
            RsaPublicKeyString = rsaPublicKey;
        }

        public string RsaPublicKeyString { get; }

        /// <summary>
        /// The application name is the one the product's licence sets in its constructor.
        /// </summary>
        public string GetName() => new T().AppName1;

#if NETFRAMEWORK
        /// <summary>
        /// .NET Framework has no covariant overrides, so there the product declares its own
        /// StaticVariables property and it is found by name.
        /// </summary>
        ILicenseStaticVariables ILicenseVerifierToken.StaticVariables =>
            (ILicenseStaticVariables)GetType().GetProperty(nameof(ILicenseVerifierToken.StaticVariables))?.GetValue(this);
#else
        public abstract ILicenseStaticVariables StaticVariables { get; }
#endif

        public abstract T ParseLicense(string licenseString, out LicenseStatus licStatus, out string validationMsg);

        LicenseEntity ILicenseVerifierToken.ParseLicense(string licenseString, out LicenseStatus licStatus, out string validationMsg)
            => ParseLicense(licenseString, out licStatus, out validationMsg);
    }
}
