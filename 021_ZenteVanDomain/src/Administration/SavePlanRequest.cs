/*
 * Bundles every value needed to save a billing plan into one immutable positional record, with its
 * term, pricing, provider identifiers, entitlement grants and actor.
 */
using ZenteVan.Domain.Billing;

namespace ZenteVan.Domain.Administration;

/// <summary>
/// Record equality compares Entitlements by list reference, not by element, so two requests with
/// equal grants in separate lists are unequal.
/// </summary>
public sealed record SavePlanRequest(
    long? Id,
    long ProductId,
    string Code,
    string Name,
    string? Description,
    BillingTermType TermType,
    BillingInterval Interval,
    int? CustomIntervalDays,
    int? FixedTermDays,
    int? TrialDays,
    int? OfflineLeaseDays,
    string Currency,
    long AmountMinor,
    bool IsActive,
    bool IsPublic,
    int SortOrder,
    string ProviderProductId,
    string ProviderPriceId,
    IReadOnlyList<GrantEntitlementRequest> Entitlements,
    string Actor);
