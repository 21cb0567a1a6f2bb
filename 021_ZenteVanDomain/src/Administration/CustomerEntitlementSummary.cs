/*
 * Groups one customer with read-only lists of entitlement grants and assignments.
 */
using ZenteVan.Domain.Entitlements;

namespace ZenteVan.Domain.Administration;

public sealed record CustomerEntitlementSummary(
    RhoCustomer Customer,
    IReadOnlyList<EntitlementGrant> Grants,
    IReadOnlyList<EntitlementAssignment> Assignments);
