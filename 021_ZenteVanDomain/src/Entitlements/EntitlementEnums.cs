/*
 * Declares the entitlement and access enums with explicit integer values. Several enums add alias
 * members defined as an earlier member, so both names carry one value and compare equal. A switch
 * cannot list both names as case labels, Enum.Parse accepts either name, and ToString returns only
 * one name for that value.
 */
namespace ZenteVan.Domain.Entitlements;

/// <summary>
/// DesktopApp and SaaS equal Desktop (0) and Online (1), so Hybrid (2) has no alias.
/// </summary>
public enum RhoProductKind { Desktop = 0, Online = 1, Hybrid = 2, DesktopApp = Desktop, SaaS = Online }

public enum TrialRegistrationStatus
{
    Active = 0,
    Completed = 1,
    Revoked = 2,
    Converted = 3
}

public enum DesktopAccessOutcome
{
    Authorized = 0,
    InvalidCredentials = 1,
    CustomerSelectionRequired = 2,
    ProductUnavailable = 3,
    LicenseRequired = 4,
    DeviceSelectionRequired = 5,
    TrialUnavailable = 6,
    InvalidRequest = 7,
    /// <summary>
    /// DeviceLimitReached and LicenseSlotRequired both equal DeviceSelectionRequired (5). Once
    /// assigned, the three names cannot be told apart.
    /// </summary>
    Allowed = Authorized,
    NoEntitlement = LicenseRequired,
    DeviceLimitReached = DeviceSelectionRequired,
    LicenseSlotRequired = DeviceSelectionRequired,
    TrialStartFailed = TrialUnavailable
}

public enum EntitlementGrantStatus
{
    Pending = 0,
    Active = 1,
    Suspended = 2,
    Revoked = 3,
    Expired = 4,
    Superseded = 5
}

public enum EntitlementGrantSource
{
    PaidSubscription = 0,
    Complimentary = 1,
    Administrative = 2,
    Trial = 3,
    Import = 4,
    Promotion = 5,
    AddOn = 6
}

public enum EntitlementScopeType
{
    Organization = 0,
    Person = 1,
    Device = 2,
    ApiClient = 3,
    Installation = 4,
    Team = 5,
    Resource = 6,
    Customer = Organization,
    Subject = Person
}

/// <summary>
/// Numbered differently from EntitlementScopeType: Installation is 3 here but 4 there, and
/// ApiClient is 4 here but 3 there. Converting between the two enums through the integer therefore
/// lands on the wrong member.
/// </summary>
public enum EntitlementLeaseBinding
{
    Organization = 0,
    Person = 1,
    Device = 2,
    Installation = 3,
    ApiClient = 4
}

public enum EntitlementValueType { Boolean = 0, Number = 1, Text = 2, Json = 3 }

public enum EntitlementPolicyType
{
    Feature = 0,
    PerRequest = 1,
    PeriodUsage = 2,
    LifetimeUsage = 3,
    Concurrent = 4,
    AssignedUser = 5,
    RegisteredDevice = 6,
    ActiveResource = 7,
    Storage = 8,
    Rate = 9,
    RateLimitPerMinute = 10,
    RateLimitPerHour = 11,
    RateLimitPerDay = 12,
    TrialUnits = 13,
    /// <summary>
    /// Aliases map onto base types; for example, UsageQuota is PeriodUsage (2) and Limit is
    /// RegisteredDevice (6). Values 10 to 13 have no alias.
    /// </summary>
    FeatureFlag = Feature,
    RateLimitPerRequest = PerRequest,
    UsageQuota = PeriodUsage,
    PurchaseQuota = LifetimeUsage,
    ConcurrentSessions = Concurrent,
    Limit = RegisteredDevice,
    StorageQuota = Storage
}

public enum EntitlementMergeStrategy
{
    Any = 0,
    All = 1,
    Maximum = 2,
    Minimum = 3,
    Sum = 4,
    Replace = 5,
    MinimumWindow = 6,
    MaximumWindow = 7,
    /// <summary>
    /// PriorityOverride is Replace (5) and AdditiveNumeric is Sum (4). The window strategies 6 and
    /// 7 have no alias.
    /// </summary>
    PriorityOverride = Replace,
    AdditiveNumeric = Sum,
    MinimumNumeric = Minimum,
    MaximumNumeric = Maximum
}

public enum EntitlementWindowType
{
    None = 0,
    SubscriptionPeriod = 1,
    CalendarDay = 2,
    CalendarWeek = 3,
    CalendarMonth = 4,
    RollingSeconds = 5,
    Lifetime = 6,
    Rolling = RollingSeconds
}

public enum EntitlementOverageBehavior
{
    Deny = 0,
    AllowAndRecord = 1,
    AllowAndBill = 2,
    AllowAndNotify = 3
}

public enum EntitlementDecisionReason
{
    Allowed = 0,
    ProductUnavailable = 1,
    CustomerUnavailable = 2,
    NoGrant = 3,
    GrantInactive = 4,
    AssignmentRequired = 5,
    AssignmentUnavailable = 6,
    FeatureDisabled = 7,
    PerRequestLimitExceeded = 8,
    UsageLimitExceeded = 9,
    RateLimitExceeded = 10,
    Suspended = 11,
    InvalidRequest = 12,
    ConcurrentLimitExceeded = 13,
    /// <summary>
    /// Each of these seven aliases sits on a different base value. For example, ProductInactive
    /// equals ProductUnavailable (1) and GrantNotEffective equals GrantInactive (4).
    /// </summary>
    InvalidQuantity = InvalidRequest,
    ProductNotEntitled = NoGrant,
    CustomerInactive = CustomerUnavailable,
    ProductInactive = ProductUnavailable,
    ProductSuspended = Suspended,
    GrantNotEffective = GrantInactive,
    AssignmentMissing = AssignmentRequired
}

public enum EntitlementReservationStatus { Reserved = 0, Committed = 1, Released = 2, Expired = 3 }
public enum EntitlementAssignmentStatus { Active = 0, Released = 1, Revoked = 2 }
