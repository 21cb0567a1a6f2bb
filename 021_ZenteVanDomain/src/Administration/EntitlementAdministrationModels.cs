/*
 * Two immutable request records carry the data for saving a product and an entitlement definition,
 * each with an optional Id and the Actor string.
 */
using ZenteVan.Domain.Entitlements;

namespace ZenteVan.Domain.Administration;

/// <summary>
/// CatalogApplicationId and Description may be null.
/// </summary>
public sealed record SaveProductRequest(
    long? Id,
    string Code,
    string Name,
    string? Description,
    RhoProductKind ProductKind,
    long? CatalogApplicationId,
    bool IsActive,
    string Actor);

/// <summary>
/// ProductId ties the definition to a product.
/// </summary>
public sealed record SaveEntitlementDefinitionRequest(
    long? Id,
    long ProductId,
    string Code,
    string Name,
    string? Description,
    EntitlementValueType ValueType,
    EntitlementPolicyType DefaultPolicyType,
    EntitlementMergeStrategy DefaultMergeStrategy,
    EntitlementScopeType AssignmentScope,
    bool AssignmentRequired,
    bool SupportsOffline,
    bool IsActive,
    string Actor);
