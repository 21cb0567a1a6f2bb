using System.Collections.Generic;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;

namespace ZenteVan.Domain.Administration;

/// <summary>Read model for admin views: a product with its plans and definitions.</summary>
public sealed record ProductPlanSummary(
    RhoProduct Product,
    IReadOnlyList<BillingPlan> Plans,
    IReadOnlyList<EntitlementDefinition> Definitions);
