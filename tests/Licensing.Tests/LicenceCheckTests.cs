using System.Text;
using LicenseCheckHelper;
using Licensing_Helper;
using Xunit;

namespace Licensing.Tests;

/// <summary>L1 (non-UI): what the desktop check gets from the helper and the product licences.</summary>
public class LicenceCheckTests
{
    [Fact]
    public void EmptyUnreadableAndUnsignedLicenceStringsAreRefused()
    {
        ILicenseVerifierToken token = new StandardLicense.LicenseVerifierToken();

        Assert.Null(token.ParseLicense("", out var status, out var message));
        Assert.Equal((LicenseStatus.Empty, LicenseHandler.EmptyLicenseMessage), (status, message));

        Assert.Null(token.ParseLicense("not a licence", out status, out message));
        Assert.Equal((LicenseStatus.Invalid, LicenseHandler.NotValidLicenseMessage), (status, message));

        // Well formed, but the signature is not one the product's key made.
        string data = Convert.ToBase64String(Encoding.UTF8.GetBytes("<DeveloperAppsLicense><Type>Normal</Type></DeveloperAppsLicense>"));
        string unsigned = Convert.ToBase64String(Encoding.UTF8.GetBytes(
            $"<License><Data>{data}</Data><Signature>{Convert.ToBase64String(new byte[512])}</Signature></License>"));
        Assert.Null(token.ParseLicense(unsigned, out status, out message));
        Assert.Equal((LicenseStatus.Invalid, LicenseHandler.NotSignedLicenseMessage), (status, message));
    }

    [Fact]
    public void GenerateUidIsStablePerAppNameAndDiffersBetweenNames()
    {
        Assert.Equal(LicenseHandler.GenerateUID("STREAM"), LicenseHandler.GenerateUID("STREAM"));
        Assert.NotEqual(LicenseHandler.GenerateUID("STREAM"), LicenseHandler.GenerateUID("Rho-PMS"));
    }

    [Theory]
    [InlineData(typeof(DataManagementLicense.DataManagementSystemLicense), 1, "Data Management System")]
    [InlineData(typeof(PMSLicense.PMSSystemLicense), 1003, "Rho-PMS")]
    [InlineData(typeof(RestaurantLicense.RestaurantSystemLicense), 3, "Pelreza-Restaurant")]
    [InlineData(typeof(StandardLicense.DeveloperAppsLicense), 1004, "Developer Applications")]
    [InlineData(typeof(StreamLicense.StreamSystemLicense), 2, "STREAM")]
    public void ProductTokenCarriesTheIdentityTheCheckCompares(Type licenceType, int applicationId, string applicationName)
    {
        // CheckLicense refuses a product whose token has no id or name, and compares the name with
        // the licence's AppName1.
        var token = ((LicenseEntity)Activator.CreateInstance(licenceType)).GetVerifierToken();
        Assert.Equal((applicationId, applicationName), (token.StaticVariables.APPLICATION_ID, token.StaticVariables.APPLICATION_NAME));
        Assert.Equal(applicationName, token.GetName());
    }

    [Fact]
    public void ProductRulesRefuseAnotherDeviceAndAnExpiredTrial()
    {
        var licence = new StandardLicense.DeveloperAppsLicense { Type = LicenseTypes.Trial, UID = "another device" };
        Assert.Equal(LicenseStatus.Invalid, licence.DoExtraValidation(out var message));
        Assert.Equal("License not match device", message);

        licence.UID = LicenseHandler.GenerateUID(licence.AppName1);
        licence.ExpirationDate = DateTime.Now.AddDays(-40);
        licence.TrialStartDate = DateTime.Now.AddDays(-40);
        licence.TrialDays = 30;
        // The desktop check shows its expired message for LicenseExpired.
        Assert.Equal(LicenseStatus.LicenseExpired, licence.DoExtraValidation(out message));
        Assert.Equal("License expired", message);
    }
}
