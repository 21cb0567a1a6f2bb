/*
 * Immutable records that carry billing inputs and outputs: a checkout request for a customer and
 * plan, the checkout outcome, a subscription status change, and a seed describing one entitlement
 * policy.
 */
using ZenteVan.Domain.Entitlements;

namespace ZenteVan.Domain.Billing;

public sealed record PlanCheckoutRequest(long CustomerId, long PlanId);

/// <summary>
/// RedirectUrl is optional and stays null unless the creator supplies one.
/// </summary>
public sealed record PlanCheckoutResult(
    PlanChangeKind Kind,
    bool RequiresPayment,
    bool IsScheduled,
    string Message,
    string? RedirectUrl = null);

public sealed record SubscriptionStateRequest(
    string CustomerKey,
    string ProductCode,
    string? ExternalSubscriptionKey,
    BillingSubscriptionStatus Status,
    DateTime EffectiveUtc,
    string? Reason,
    string? Actor);

/// <summary>
/// Unset optional parameters give a Replace merge, Deny on overage, a subscription-period window
/// with no rolling length, and Organization scope.
/// </summary>
public sealed record EntitlementPolicySeed(
    string EntitlementCode,
    string EntitlementName,
    EntitlementPolicyType PolicyType,
    decimal? NumericValue,
    bool IsUnlimited,
    bool IsEnabled,
    EntitlementMergeStrategy MergeStrategy = EntitlementMergeStrategy.Replace,
    EntitlementOverageBehavior OverageBehavior = EntitlementOverageBehavior.Deny,
    EntitlementWindowType WindowType = EntitlementWindowType.SubscriptionPeriod,
    int? RollingWindowSeconds = null,
    EntitlementScopeType AssignmentScope = EntitlementScopeType.Organization,
    bool AssignmentRequired = false,
    bool SupportsOffline = false);
