/*
 * Checks two rules that need no server. The first is the order in which
 * GetLicenseResponse.FinalValidation reports the first failing check. The second is how
 * LicensingRuntimeSettingsService reads, trims and cross-checks runtime settings, served here from
 * an in-memory dictionary.
 */
using Licensing_Logic.Configuration;
using LicensingAPI_Logic.Administration_Logic.Dto;
using LicensingAPI_Logic.Enums;
using Xunit;

namespace Licensing.Tests;

/// <summary>Rules the licensing answers rest on: the server's final verdict and the runtime settings.</summary>
public class LicensingRulesTests
{
    [Fact]
    public void FinalValidationReportsTheFirstFailingCheck()
    {
        // Each step clears the failure just reported, so the next one in order shows: not
        // authorized, then caught error, then client not valid, then device count, then Valid.
        var response = new GetLicenseResponse { IsAuthorized = false, ErrorCatched = true };
        Assert.Equal(LicenseValidationEnum.NotAuthorized, response.FinalValidation);
        response.IsAuthorized = true;
        Assert.Equal(LicenseValidationEnum.ErrorCatched, response.FinalValidation);
        response.ErrorCatched = false;
        Assert.Equal(LicenseValidationEnum.ClientNotValid, response.FinalValidation);
        response.ClientRecordValidation = Client_RecordStatusEnum.Ok;
        response.LicenseRecordValidation = License_RecordStatusEnum.Active;
        // With 2 of 2 devices used and this device's records not yet Ok, the result is
        // MaxDeviceReached. Once the device and device-licence records are Ok, the same counts
        // give Valid.
        response.MaxDeviceCount = 2;
        response.UsedDevicesCount = 2;
        Assert.Equal(LicenseValidationEnum.MaxDeviceReached, response.FinalValidation);
        response.DeviceRecordValidation = Device_RecordStatusEnum.Ok;
        response.DeviceLicenseRecordValidation = DeviceLicense_RecordStatusEnum.Ok;
        Assert.Equal(LicenseValidationEnum.Valid, response.FinalValidation);
    }

    /// <summary>
    /// Hands back the test's own dictionary, so edits made to values later are seen by the next
    /// service built over it.
    /// </summary>
    private sealed class Settings(Dictionary<string, string> values) : ILicensingSettingsRepository
    {
        public Task<IReadOnlyDictionary<string, string>> GetAllAsync(CancellationToken cancellationToken = default)
            => Task.FromResult<IReadOnlyDictionary<string, string>>(values);
    }

    [Fact]
    public async Task RuntimeSettingsAreReadAndRefusedWhenMissingOrInconsistent()
    {
        // The groups list is JSON. Blank entries are dropped, names are trimmed and names
        // differing only in case are merged, keeping the first spelling. So the three entries read
        // as the single Admins. The root path is trimmed and the trailing slash is cut from the
        // public base URL.
        var values = new Dictionary<string, string>
        {
            ["licensingadmin:requireauthentication"] = "True",
            [LicensingRuntimeSettingKeys.AllowedWindowsGroups] = """[" Admins ","admins",""]""",
            [LicensingRuntimeSettingKeys.RootPath] = " /srv/releases ",
            [LicensingRuntimeSettingKeys.PublicBaseUrl] = "http://127.0.0.1:5180/",
            [LicensingRuntimeSettingKeys.MaximumUploadBytes] = "100",
            [LicensingRuntimeSettingKeys.MaximumExpandedBytes] = "200",
            [LicensingRuntimeSettingKeys.MaximumArchiveEntries] = "10",
            [LicensingRuntimeSettingKeys.AllowPackageOverride] = "false",
        };
        var settings = await new LicensingRuntimeSettingsService(new Settings(values)).LoadRequiredAsync();
        Assert.True(settings.LicensingAdmin.RequireAuthentication);
        Assert.Equal(["Admins"], settings.LicensingAdmin.AllowedWindowsGroups);
        Assert.Equal(("/srv/releases", "http://127.0.0.1:5180"), (settings.ApplicationReleaseStorage.RootPath, settings.ApplicationReleaseStorage.PublicBaseUrl));

        // An expanded limit of 50 below the upload limit of 100 breaks the cross-check between the
        // two sizes.
        values[LicensingRuntimeSettingKeys.MaximumExpandedBytes] = "50";
        var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => new LicensingRuntimeSettingsService(new Settings(values)).LoadRequiredAsync());
        Assert.Contains("'ApplicationReleaseStorage:MaximumExpandedBytes' must be at least the maximum upload size", ex.Message);

        // A required key that is absent is refused with a message naming it in section:name form.
        values.Remove(LicensingRuntimeSettingKeys.RootPath);
        ex = await Assert.ThrowsAsync<InvalidOperationException>(() => new LicensingRuntimeSettingsService(new Settings(values)).LoadRequiredAsync());
        Assert.Contains("'ApplicationReleaseStorage:RootPath' is missing", ex.Message);
    }
}
