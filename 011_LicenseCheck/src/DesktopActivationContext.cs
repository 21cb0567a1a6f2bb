/*
 * Groups the fixed settings for one desktop license activation into a single value.
 */
namespace LicenseCheck;

/// <summary>
/// Record equality compares all nine positional values.
/// </summary>
internal sealed record DesktopActivationContext(
    string ApplicationName,
    string ProductCode,
    string CustomerKey,
    string BaseUrl,
    string ApiKey,
    string PublicKeyPem,
    string CustomerPortalUrl,
    int LeaseMinutes,
    int TimeoutSeconds
);
