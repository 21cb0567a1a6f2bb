/*
 * Bundles into one positional record everything needed to activate a subscription: customer,
 * product and plan identity, start and optional end dates, status, enrollment source and
 * entitlement seeds.
 */
namespace ZenteVan.Domain.Billing;

/// <summary>
/// Callers may leave out the trailing plan details, which then default to a zero amount in USD,
/// sort order zero and PlanIsPublic 0.
/// </summary>
public sealed record SubscriptionActivationRequest(
    string CustomerKey,
    string CustomerName,
    string ProductCode,
    string ProductName,
    string PlanCode,
    string PlanName,
    DateTime StartsUtc,
    DateTime? EndsUtc,
    DateTime? GraceEndsUtc,
    BillingSubscriptionStatus Status,
    BillingEnrollmentSource EnrollmentSource,
    string? ExternalSubscriptionKey,
    IReadOnlyList<EntitlementPolicySeed> Entitlements,
    string? PlanDescription = null,
    BillingTermType PlanTermType = BillingTermType.Recurring,
    BillingInterval PlanInterval = BillingInterval.OneTime,
    string PlanCurrency = "USD",
    long PlanAmountMinor = 0,
    int PlanIsPublic = 0,
    int PlanSortOrder = 0,
    string? ProviderProductId = null,
    string? ProviderPriceId = null,
    string? CustomerEmail = null);
