/*
 * Immutable records that carry the input for an administrative grant of product entitlements and
 * for assigning a grant to a scope; they hold data only, with no checks.
 */
namespace ZenteVan.Domain.Administration;

using ZenteVan.Domain.Entitlements;

public sealed record AdministrativeGrantRequest(string CustomerKey, string CustomerName, string ProductCode, string ProductName, EntitlementScopeType ScopeType, string PrincipalKey, string PrincipalName, string Reason, System.DateTime StartsUtc, System.DateTime? EndsUtc, bool FullProduct, System.Collections.Generic.IReadOnlyList<GrantEntitlementRequest> Entitlements, string IssuedBy);
/// <summary>
/// RollingWindowSeconds, TextValue and MetadataJson default to null, so callers may omit them.
/// </summary>
public sealed record GrantEntitlementRequest(string EntitlementCode, EntitlementPolicyType PolicyType, decimal? NumericValue, bool IsUnlimited, bool IsEnabled, EntitlementMergeStrategy MergeStrategy, EntitlementOverageBehavior OverageBehavior, EntitlementWindowType WindowType, int? RollingWindowSeconds = null, string? TextValue = null, string? MetadataJson = null);
/// <summary>
/// Refers to an existing grant only by its numeric GrantId.
/// </summary>
public sealed record AssignmentRequest(long GrantId, EntitlementScopeType ScopeType, string ExternalKey, string? DisplayName);
