/*
 * Declares immutable records for customer administration: read rows for members, licences, devices
 * and licence policies, plus two save requests. The read rows carry names and codes beside their
 * ids, such as CustomerName and ProductCode on a licence row, so a list can show them without
 * further lookups. Enums from the entitlement and identity namespaces type the role, status,
 * source, scope and policy fields. Because these are records, two items with equal field values
 * compare as equal.
 */
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;

namespace ZenteVan.Domain.Administration;

public sealed record CustomerMemberItem(
    long MembershipId,
    long UserId,
    string UserName,
    string DisplayName,
    string? Email,
    CustomerMemberRole Role,
    bool IsActive);

/// <summary>
/// StartsUtc is required, while EndsUtc may be null; IsFullProductGrant is a bool here, although
/// the grant entity stores it as an int.
/// </summary>
public sealed record CustomerLicenseItem(
    long GrantId,
    long CustomerId,
    string CustomerName,
    long ProductId,
    string ProductCode,
    string ProductName,
    long? PlanId,
    string? PlanName,
    EntitlementGrantSource Source,
    EntitlementGrantStatus Status,
    DateTime StartsUtc,
    DateTime? EndsUtc,
    int ActiveDeviceCount,
    bool IsFullProductGrant);

/// <summary>
/// Ties one device to one grant and one customer, and carries both the device's key and its display
/// name.
/// </summary>
public sealed record CustomerDeviceItem(
    long AssignmentId,
    long GrantId,
    long DeviceId,
    long CustomerId,
    string CustomerName,
    string ProductName,
    string DeviceKey,
    string DisplayName,
    string Platform,
    DateTime? LastSeenUtc);

/// <summary>
/// NumericValue, RollingWindowSeconds and TextValue may each be null, and IsUnlimited is a flag
/// separate from NumericValue.
/// </summary>
public sealed record LicensePolicyAdministrationItem(
    long PolicyId,
    string EntitlementCode,
    string EntitlementName,
    EntitlementPolicyType PolicyType,
    decimal? NumericValue,
    bool IsUnlimited,
    bool IsEnabled,
    EntitlementMergeStrategy MergeStrategy,
    EntitlementOverageBehavior OverageBehavior,
    EntitlementWindowType WindowType,
    int? RollingWindowSeconds,
    string? TextValue);

/// <summary>
/// Replaces a license's terms and policies; Entitlements is the full new policy list.
/// </summary>
public sealed record SaveLicenseRequest(
    long GrantId,
    long? PlanId,
    EntitlementGrantSource Source,
    EntitlementGrantStatus Status,
    EntitlementScopeType ScopeType,
    string? PrincipalKey,
    string? PrincipalName,
    string? Reason,
    DateTime StartsUtc,
    DateTime? EndsUtc,
    DateTime? GraceEndsUtc,
    string Actor,
    IReadOnlyList<GrantEntitlementRequest> Entitlements);

/// <summary>
/// Null MembershipId and UserId add a new person; NewPassword is optional.
/// </summary>
public sealed record SaveCustomerMemberRequest(
    long CustomerId,
    long? MembershipId,
    long? UserId,
    string UserName,
    string DisplayName,
    string? Email,
    CustomerMemberRole Role,
    string? NewPassword,
    string Actor,
    string Reason);
