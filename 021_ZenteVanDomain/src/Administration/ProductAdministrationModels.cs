/*
 * Immutable records that carry a product's administration view, with one row per license grant,
 * one row per device assignment, and a detail record that bundles both lists with the product, its
 * entitlement definitions and billing plans.
 */
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;

namespace ZenteVan.Domain.Administration;

public sealed record ProductLicenseAdministrationItem(
    long GrantId,
    long CustomerId,
    string CustomerExternalKey,
    string CustomerName,
    string CustomerEmail,
    long? PlanId,
    string? PlanName,
    EntitlementGrantSource Source,
    EntitlementGrantStatus Status,
    DateTime StartsUtc,
    DateTime? EndsUtc,
    int ActiveDeviceCount,
    bool IsFullProductGrant);

/// <summary>
/// The GrantId field lets each device row be matched to the license row with the same GrantId.
/// </summary>
public sealed record ProductDeviceAdministrationItem(
    long AssignmentId,
    long GrantId,
    long DeviceId,
    long CustomerId,
    string CustomerName,
    string DeviceKey,
    string DisplayName,
    string Platform,
    DateTime FirstRegisteredUtc,
    DateTime? LastSeenUtc);

public sealed record ProductAdministrationDetail(
    RhoProduct Product,
    IReadOnlyList<EntitlementDefinition> Definitions,
    IReadOnlyList<BillingPlan> Plans,
    IReadOnlyList<ProductLicenseAdministrationItem> Licenses,
    IReadOnlyList<ProductDeviceAdministrationItem> Devices);
