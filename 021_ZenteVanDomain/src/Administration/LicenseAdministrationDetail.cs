/*
 * Holds, as an immutable record, everything an administrator view shows about one customer
 * license: the license item, its customer, the scoped principal, issuance details, and lists of
 * entitlements and device assignments. Values go in through the constructor and come out through
 * init-only properties or deconstruction, both in the same twelve-slot order, and `with`
 * expressions can copy it with selected properties changed.
 */
namespace ZenteVan.Domain.Administration;

using ZenteVan.Domain.Entitlements;

/// <summary>
/// Carries full administrator-facing projection for one customer license.
/// </summary>
public sealed record LicenseAdministrationDetail
{
    /// <summary>
    /// Stores each argument unchanged, with no null or range checks, so callers must supply
    /// non-null strings and lists themselves; the parameter order must stay in step with
    /// Deconstruct.
    /// </summary>
    public LicenseAdministrationDetail(
        CustomerLicenseItem License,
        long CustomerId,
        string CustomerName,
        EntitlementScopeType ScopeType,
        string PrincipalKey,
        string PrincipalName,
        string Reason,
        DateTime? GraceEndsUtc,
        string IssuedBy,
        bool IsAdministratorOverride,
        IReadOnlyList<LicensePolicyAdministrationItem> Entitlements,
        IReadOnlyList<LicenseDeviceAssignmentItem> DeviceAssignments)
    {
        this.License = License;
        this.CustomerId = CustomerId;
        this.CustomerName = CustomerName;
        this.ScopeType = ScopeType;
        this.PrincipalKey = PrincipalKey;
        this.PrincipalName = PrincipalName;
        this.Reason = Reason;
        this.GraceEndsUtc = GraceEndsUtc;
        this.IssuedBy = IssuedBy;
        this.IsAdministratorOverride = IsAdministratorOverride;
        this.Entitlements = Entitlements;
        this.DeviceAssignments = DeviceAssignments;
    }

    public CustomerLicenseItem License { get; init; }

    public long CustomerId { get; init; }

    public string CustomerName { get; init; }

    public EntitlementScopeType ScopeType { get; init; }

    public string PrincipalKey { get; init; }

    public string PrincipalName { get; init; }

    public string Reason { get; init; }

    public DateTime? GraceEndsUtc { get; init; }

    public string IssuedBy { get; init; }

    public bool IsAdministratorOverride { get; init; }

    /// <summary>
    /// Record equality compares this list and DeviceAssignments with their own Equals, so equal
    /// items held in separate list instances can make otherwise identical details unequal.
    /// </summary>
    public IReadOnlyList<LicensePolicyAdministrationItem> Entitlements { get; init; }

    public IReadOnlyList<LicenseDeviceAssignmentItem> DeviceAssignments { get; init; }

    /// <summary>
    /// A record declared without a parameter list has no positional deconstruction, so this method
    /// supplies it, as in var (license, customerId, ...) = detail; reordering parameters silently
    /// swaps same-typed slots such as the strings.
    /// </summary>
    public void Deconstruct(
        out CustomerLicenseItem License,
        out long CustomerId,
        out string CustomerName,
        out EntitlementScopeType ScopeType,
        out string PrincipalKey,
        out string PrincipalName,
        out string Reason,
        out DateTime? GraceEndsUtc,
        out string IssuedBy,
        out bool IsAdministratorOverride,
        out IReadOnlyList<LicensePolicyAdministrationItem> Entitlements,
        out IReadOnlyList<LicenseDeviceAssignmentItem> DeviceAssignments)
    {
        License = this.License;
        CustomerId = this.CustomerId;
        CustomerName = this.CustomerName;
        ScopeType = this.ScopeType;
        PrincipalKey = this.PrincipalKey;
        PrincipalName = this.PrincipalName;
        Reason = this.Reason;
        GraceEndsUtc = this.GraceEndsUtc;
        IssuedBy = this.IssuedBy;
        IsAdministratorOverride = this.IsAdministratorOverride;
        Entitlements = this.Entitlements;
        DeviceAssignments = this.DeviceAssignments;
    }
}
