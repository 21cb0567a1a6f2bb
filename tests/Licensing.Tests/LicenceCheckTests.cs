/*
 * Checks the desktop licence token and the product licence's extra rules directly, with no
 * screens. An empty string and an unreadable one each parse to null, each with its own status and
 * message. A trial licence is refused first for a device UID that does not match, and then, once
 * the UID matches, for dates that have passed.
 */
using LicenseCheckHelper;
using Licensing_Helper;
using Xunit;

namespace Licensing.Tests;

/// <summary>The desktop check without its screens: what it gets from the helper and the product licences.</summary>
public class LicenceCheckTests
{
    [Fact]
    public void EmptyAndUnreadableLicenceStringsAreRefused()
    {
        ILicenseVerifierToken token = new StandardLicense.LicenseVerifierToken();

        Assert.Null(token.ParseLicense("", out var status, out var message));
        Assert.Equal((LicenseStatus.Empty, LicenseHandler.EmptyLicenseMessage), (status, message));

        Assert.Null(token.ParseLicense("not a licence", out status, out message));
        Assert.Equal((LicenseStatus.Invalid, LicenseHandler.NotValidLicenseMessage), (status, message));
    }

    [Fact]
    public void ProductRulesRefuseAnotherDeviceAndAnExpiredTrial()
    {
        var licence = new StandardLicense.DeveloperAppsLicense { Type = LicenseTypes.Trial, UID = "another device" };
        Assert.Equal(LicenseStatus.Invalid, licence.DoExtraValidation(out var message));
        Assert.Equal("License not match device", message);

        // A UID generated from the licence's own app name stops the device rule from refusing.
        // That leaves only the dates, 40 days back against 30 trial days, to fail.
        licence.UID = LicenseHandler.GenerateUID(licence.AppName1);
        licence.ExpirationDate = DateTime.Now.AddDays(-40);
        licence.TrialStartDate = DateTime.Now.AddDays(-40);
        licence.TrialDays = 30;
        // The desktop check shows its expired message for LicenseExpired.
        Assert.Equal(LicenseStatus.LicenseExpired, licence.DoExtraValidation(out message));
        Assert.Equal("License expired", message);
    }
}
