namespace Licensing_Helper
{
    /// <summary>
    /// A product's verifier: its public key, its details and its licence parser.
    /// </summary>
    public interface ILicenseVerifierToken
    {
        string RsaPublicKeyString { get; }
        ILicenseStaticVariables StaticVariables { get; }
        string GetName();
        LicenseEntity ParseLicense(string licenseString, out LicenseStatus licStatus, out string validationMsg);
    }
}
