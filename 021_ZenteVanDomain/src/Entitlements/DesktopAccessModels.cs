using ZenteVan.Domain.Identity;

namespace ZenteVan.Domain.Entitlements;

/// <summary>
/// A desktop sign-in asking for a signed offline lease for one device.
/// </summary>
public sealed record DesktopAccessRequest(
    string UserName,
    string Password,
    string? CustomerKey,
    string ProductCode,
    string DeviceKey,
    string DeviceName,
    string Platform,
    int RequestedMinutes,
    bool StartTrial = false,
    long? ReleaseDeviceId = null);

/// <summary>
/// One device that holds a place under a customer's product license.
/// </summary>
public sealed record DesktopAccessDevice(
    long DeviceId,
    string DeviceKey,
    string DisplayName,
    string Platform,
    DateTime? LastSeenUtc);

/// <summary>
/// Customers and ActiveDevices are the same lists as Memberships and Devices under the names the
/// desktop activation form reads.
/// </summary>
public sealed record DesktopAccessResult(
    DesktopAccessOutcome Outcome,
    string Message,
    string? CustomerKey,
    string? CustomerName,
    string? ProductName = null,
    SignedEntitlementLease? Lease = null,
    IReadOnlyList<AuthenticatedCustomerMembership>? Memberships = null,
    IReadOnlyList<DesktopAccessDevice>? Devices = null,
    int? TrialDays = null)
{
    public IReadOnlyList<AuthenticatedCustomerMembership>? Customers => Memberships;

    public IReadOnlyList<DesktopAccessDevice>? ActiveDevices => Devices;
}
