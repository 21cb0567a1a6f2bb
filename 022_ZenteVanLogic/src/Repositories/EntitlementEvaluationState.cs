/*
 * Immutable records gathering what an entitlement evaluation needs: customer, product, definition,
 * grants, policies, assignments, per-window usage and a suspension flag.
 */
using ZenteVan.Domain.Entitlements;


namespace ZenteVan.Logic.Repositories;


/// <summary>
/// Used and reserved quantity for one policy type inside a UTC window.
/// </summary>
public sealed record EntitlementUsageState(
    EntitlementPolicyType PolicyType,
    DateTime WindowStartsUtc,
    DateTime WindowEndsUtc,
    decimal UsedQuantity,
    decimal ReservedQuantity
)
{
}

public sealed record EntitlementEvaluationSnapshot(
    RhoCustomer Customer,
    RhoProduct Product,
    EntitlementDefinition Definition,

    IReadOnlyList<EntitlementGrant> Grants,
    IReadOnlyList<EntitlementPolicyValue> Policies,
    IReadOnlyList<EntitlementAssignment> Assignments,

    IReadOnlyList<EntitlementUsageState> Usage,

    bool IsSuspended
)
{
}
