/*
 * Immutable request records carry the inputs for committing or releasing a reservation by its key,
 * each with an idempotency key, and for requesting a lease of a given number of minutes.
 */
namespace ZenteVan.Domain.Entitlements;

public sealed record EntitlementCommitRequest(
    Guid ReservationKey,
    decimal ActualQuantity,
    string IdempotencyKey,
    string? MetadataJson = null);

public sealed record EntitlementReleaseRequest(
    Guid ReservationKey,
    string IdempotencyKey,
    string? Reason = null);

public sealed record EntitlementLeaseRequest(
    string CustomerKey,
    string ProductCode,
    EntitlementLeaseBinding Binding,
    string BindingKey,
    int RequestedMinutes,
    string? DeviceKey = null);

/// <summary>
/// Record equality compares Policies by reference, so two instances with equal contents in
/// different list objects are not equal.
/// </summary>
public sealed record EntitlementLeasePolicy(
    string Code,
    IReadOnlyList<EffectiveEntitlementPolicy> Policies);
