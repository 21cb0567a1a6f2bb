using System.Collections.Generic;

namespace ZenteVan.Domain.Billing;

/// <summary>Command to upsert a plan catalog entry (product + plan + entitlements).</summary>
public sealed record PlanCatalogUpsertRequest(
    string                               ProductCode,
    string                               ProductName,
    string                               PlanCode,
    string                               PlanName,
    IReadOnlyList<EntitlementPolicySeed> Entitlements,
    string?                              PlanDescription   = null,
    BillingTermType                      PlanTermType      = BillingTermType.Recurring,
    BillingInterval                      PlanInterval      = BillingInterval.OneTime,
    string                               PlanCurrency      = "USD",
    long                                 PlanAmountMinor   = 0,
    int                                  PlanIsActive      = 1,
    int                                  PlanIsPublic      = 0,
    int                                  PlanSortOrder     = 0,
    /// <summary>Optional provider product id.</summary>
    string?                              ProviderProductId = null,
    /// <summary>Optional provider price id.</summary>
    string?                              ProviderPriceId   = null);
