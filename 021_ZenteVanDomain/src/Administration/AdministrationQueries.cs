/*
 * Immutable records carry customer administration data: a customer's detail view, a dashboard of
 * counts with expiring licenses and overdue devices, and requests to save a customer, change its
 * active status or release a device.
 */
using ZenteVan.Domain.Entitlements;

namespace ZenteVan.Domain.Administration;

public sealed record CustomerAdministrationDetail(
    RhoCustomer Customer,
    IReadOnlyList<CustomerMemberItem> Members,
    IReadOnlyList<CustomerLicenseItem> Licenses,
    IReadOnlyList<CustomerDeviceItem> Devices
);

/// <summary>
/// The counts are separate fields from the two lists, so a count need not equal its list's length.
/// </summary>
public sealed record AdministrationDashboardSnapshot(
    int ActiveCustomerCount,
    int ActiveProductCount,
    int ActiveLicenseCount,
    int ActiveDeviceCount,
    int ExpiringWithin45DaysCount,
    int OverdueDeviceCount,
    IReadOnlyList<CustomerLicenseItem> ExpiringLicenses,
    IReadOnlyList<CustomerDeviceItem> OverdueDevices
);

public sealed record SaveCustomerRequest(
    long? Id,
    string ExternalKey,
    string Name,
    string Email,
    bool IsActive
);

/// <summary>
/// Actor and Reason travel with each status change.
/// </summary>
public sealed record SetCustomerStatusRequest(
    long CustomerId,
    bool IsActive,
    string Actor,
    string Reason
);

public sealed record ReleaseDeviceRequest(
    long DeviceId,
    long? ProductId,
    string Actor,
    string Reason
);
