namespace ZenteVan.Domain.Entitlements;

/// <summary>
/// One product row. IsActive is an int flag, 1 meaning active.
/// </summary>
public sealed class RhoProduct
{
    public long Id { get; set; }
    public string Code { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string? Description { get; set; }
    public RhoProductKind ProductKind { get; set; }
    public int IsActive { get; set; }
}

/// <summary>
/// One customer row. IsActive is an int flag, 1 meaning active.
/// </summary>
public sealed class RhoCustomer
{
    public long Id { get; set; }
    public string ExternalKey { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string? Email { get; set; }
    public int IsActive { get; set; }
    public DateTime CreatedUtc { get; set; }
}

/// <summary>
/// One entitlement definition of a product; the flags are ints, 1 meaning set.
/// </summary>
public sealed class EntitlementDefinition
{
    public long Id { get; set; }
    public long ProductId { get; set; }
    public string Code { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string? Description { get; set; }
    public EntitlementValueType ValueType { get; set; }
    public EntitlementPolicyType DefaultPolicyType { get; set; }
    public EntitlementMergeStrategy DefaultMergeStrategy { get; set; }
    public EntitlementScopeType AssignmentScope { get; set; }
    public int AssignmentRequired { get; set; }
    public int SupportsOffline { get; set; }
    public int IsActive { get; set; }
}

/// <summary>
/// One grant of a product to a customer.
/// </summary>
public sealed class EntitlementGrant
{
    public long Id { get; set; }
    public long CustomerId { get; set; }
    public long ProductId { get; set; }
    public long? PlanId { get; set; }
    public EntitlementGrantSource Source { get; set; }
    public EntitlementGrantStatus Status { get; set; }
    public DateTime StartsUtc { get; set; }
    public DateTime? EndsUtc { get; set; }
    public DateTime? GraceEndsUtc { get; set; }
    public int IsFullProductGrant { get; set; }
}

/// <summary>
/// One assignment of a grant to a scoped principal (person, device, ...).
/// </summary>
public sealed class EntitlementAssignment
{
    public long Id { get; set; }
    public long GrantId { get; set; }
    public EntitlementAssignmentStatus Status { get; set; }
    public EntitlementScopeType ScopeType { get; set; }
    public string ExternalKey { get; set; } = string.Empty;
    public string? DisplayName { get; set; }
}

/// <summary>
/// One policy value a grant carries for an entitlement; the flags are ints, 1 meaning set.
/// </summary>
public sealed class EntitlementPolicyValue
{
    public long Id { get; set; }
    public int Priority { get; set; }
    public EntitlementPolicyType PolicyType { get; set; }
    public EntitlementMergeStrategy MergeStrategy { get; set; }
    public int IsUnlimited { get; set; }
    public int IsEnabled { get; set; }
    public decimal? NumericValue { get; set; }
    public EntitlementOverageBehavior OverageBehavior { get; set; }
    public EntitlementWindowType WindowType { get; set; }
    public int? RollingWindowSeconds { get; set; }
    public string? TextValue { get; set; }
}
