using LicenseCheckHelper;
using ZenteVan.Domain.Entitlements;
using ZenteVan.WebClient;

namespace LicenseCheck;

/// <summary>
/// Sends a desktop sign-in to the ZenteVan service (ZenteVan.WebClient's desktop activation) for
/// this device and returns the service's answer as it is.
/// </summary>
internal static class EntitlementLicenseBridge
{
    public static async Task<DesktopAccessResult> ActivateAsync(
        DesktopActivationContext context, string userName, string password, string? customerKey,
        bool startTrial, long? releaseDeviceId)
    {
        var options = new ZenteVanClientOptions
        {
            BaseAddress = new Uri(context.BaseUrl),
            ApiKey = context.ApiKey ?? string.Empty,
            Timeout = TimeSpan.FromSeconds(context.TimeoutSeconds),
        };
        using var http = new HttpClient();
        var client = new RhoEntitlementHttpClient(http, options);
        var request = new DesktopAccessRequest(
            userName, password, customerKey, context.ProductCode,
            LicenseHandler.GenerateUID(context.ApplicationName), Environment.MachineName,
            Environment.OSVersion.Platform.ToString(), context.LeaseMinutes, startTrial, releaseDeviceId);
        return await client.ActivateDesktopAsync(request);
    }
}
