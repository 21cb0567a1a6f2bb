using System.Diagnostics;
using LicenseCheckHelper;
using Licensing_Helper;

namespace PMSLicense;

/// <summary>
/// LicenseVerifierToken — 系統金鑰核心的授權 credential 驗證器
/// 繼承 Licensing_Helper.LicenseVerifierToken
/// </summary>
public class LicenseVerifierToken : LicenseVerifierToken<PMSSystemLicense>
{
    /// <summary>
    /// Each token owns its own StaticVariables instance. It is hidden from the debugger view.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly StaticVariables _StaticVariables = new();

    // RSA 公鑰
    private const string RSA_PUBLIC_KEY = "MIICCgKCAgEA7CnK4jbRhfMVHlftNjwqAXDtnXm44mIdVwhqBzp9BNefZ1ZcsWuqDC+tmZmqoe8RCydbCJdR9DbWgUqAQXBffJANm8QrlgjlQNHCbBvCOScAn1YpDnJ/iVGk0Mb98q+CILcCK2CkFLlSEa1dpecbKKu+mHxX/GJQ9a+ygN+Kr7BXdmiRSrycoRG87y374gYjMknn7HW6Ame+ZVGvXDN26EcX0ekzCtEoVWwEEH2/IKddcxcprp74asRYiib2gm6lmjWXGn9En+KfpaaFQ6mre4935yZOhBB5uGIM2OVR2TDUr4s2aVQYk3O1f9Of+73SBqybsZ8BoKloNWmRbHTcuslKSB2br4MZ3KPseIm5rzoMoSGUQFI7nZ3NL/CdvqshDtB0zPNiiPwVJUCRM5NUOSwMfOYz2/+uT5/33iqVnIA/F3fMBwvVdacA7VJwzXfLovnHWtAHD/hvuBQiVroe2om9SMVJYfUJ51+OWynH6QkX/gAQBpEDJNdA2c++pDBs0TcQyhkRg79rqispX18OYN20UVo0yngoLbDftFRiGzeNca90xi4mh3hj43Z2iYsYQOsx2iYnus8brookDqOPjplvDbUBz/xdbiSY/HdgIw9/01l/n7mrkq9nlIqecVClkLKMPLk1dvhYrgH7P6F8/evdGydEP7bwjHmrDxwVAVkCAwEAAQ==";

    /// <summary>
    /// The base class receives the embedded public key. APPLICATION_NAME is set here because it has
    /// no default and the setter is internal.
    /// </summary>
    public LicenseVerifierToken() : base(RSA_PUBLIC_KEY) { StaticVariables.APPLICATION_NAME = GetName(); }

#if NETFRAMEWORK
    public StaticVariables StaticVariables => _StaticVariables;
#else
    public override StaticVariables StaticVariables => _StaticVariables;
#endif

    /// <summary>
    /// Parsing verifies against RsaPublicKeyString from the base class, which is the key passed in
    /// by the constructor.
    /// </summary>
    public override PMSSystemLicense ParseLicense(string licenseString, out LicenseStatus licStatus, out string validationMsg)
        => LicenseHandler.ParseLicenseFromBASE64String<PMSSystemLicense>(licenseString, RsaPublicKeyString, out licStatus, out validationMsg);
}
