/*
 * Defines the storage contract behind entitlement checks, reservations, offline leases, devices
 * and trials, subscription, catalog and license administration, sign-in and sessions, customer
 * accounts, and plan checkout payments. Every method is asynchronous and accepts an optional
 * cancellation token. Time-dependent operations take the current UTC instant as a parameter
 * instead of reading a clock, so the caller decides which moment a check or expiry is measured
 * against. Reservations are keyed by customer, product and idempotency key and move from lookup to
 * reserve and then to commit or release. The checkout methods line up with
 * ICommercePaymentGateway: a prepared checkout feeds the gateway, and the resulting session and
 * notifications come back here.
 */
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;

namespace ZenteVan.Logic.Repositories;

/// <summary>
/// Persists ZenteVan entitlement and product-administration operations.
/// </summary>
public interface IZenteVanRepository
{
    /// <summary>
    /// The caller supplies utcNow, so one evaluation snapshot is built against a single instant
    /// rather than separate clock reads.
    /// </summary>
    Task<EntitlementEvaluationSnapshot> LoadEvaluationAsync(
        EntitlementCheckRequest request,
        DateTime utcNow,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The nullable result lets a caller find a reservation already made under the same customer,
    /// product and idempotency key before reserving again.
    /// </summary>
    Task<EntitlementReservationResult?> FindReservationAsync(
        string customerKey,
        string productCode,
        string idempotencyKey,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The decision is computed by the caller and passed in with the expiry instant, so the
    /// repository stores an outcome rather than producing one.
    /// </summary>
    Task<EntitlementReservationResult> TryReserveAsync(
        EntitlementCheckRequest request,
        EntitlementDecision decision,
        DateTime expiresUtc,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes only a request object and returns nothing, so any rejection has to surface as an
    /// exception from the implementation.
    /// </summary>
    Task CommitReservationAsync(
        EntitlementCommitRequest request,
        CancellationToken cancellationToken = default);

    Task ReleaseReservationAsync(
        EntitlementReleaseRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The boolean result reports whether an assignment for lease was obtained at utcNow.
    /// </summary>
    Task<bool> TryAssignForLeaseAsync(
        EntitlementCheckRequest request,
        DateTime utcNow,
        CancellationToken cancellationToken = default);

    Task<IReadOnlyList<EntitlementLeasePolicy>> ListLeasePoliciesAsync(
        EntitlementLeaseRequest request,
        DateTime utcNow,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns an upper bound on offline lease expiry for the customer and product, computed
    /// against the supplied utcNow.
    /// </summary>
    Task<DateTime> GetMaximumOfflineLeaseExpiryAsync(string customerKey,
        string productCode,
        DateTime utcNow,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The payload hash is computed by the caller and stored next to the payload it describes.
    /// </summary>
    Task RecordLeaseAsync(
        EntitlementLeasePayload payload,
        string payloadHash,
        CancellationToken cancellationToken = default);

    Task<IReadOnlyList<DesktopAccessDevice>> ListActiveProductDevicesAsync(
        string customerKey,
        string productCode,
        CancellationToken cancellationToken = default);

    Task UpdateDeviceMetadataAsync(
        string customerKey,
        string deviceKey,
        string deviceName,
        string platform,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the user and device details together, so a trial is tied to a specific device key; the
    /// outcome comes back as a TrialStartResult.
    /// </summary>
    Task<TrialStartResult> TryStartDesktopTrialAsync(
        long userId,
        string customerKey,
        string productCode,
        string deviceKey,
        string deviceName,
        string platform,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Like the other upsert, save and grant methods returning long, this returns the identifier of
    /// the affected record.
    /// </summary>
    Task<long> ActivateSubscriptionAsync(
        SubscriptionActivationRequest request,
        CancellationToken cancellationToken = default);

    Task<long> UpsertCustomerCatalogAsync(
        CustomerCatalogUpsertRequest request,
        CancellationToken cancellationToken = default);

    Task<long> UpsertPlanCatalogAsync(
        PlanCatalogUpsertRequest request,
        CancellationToken cancellationToken = default);

    Task SetSubscriptionStateAsync(
        SubscriptionStateRequest request,
        CancellationToken cancellationToken = default);

    Task<long> GrantAdministrativeAsync(
        AdministrativeGrantRequest request,
        CancellationToken cancellationToken = default);

    Task<long> AssignAsync(
        AssignmentRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// A revocation carries a reason and the actor's name supplied by the caller.
    /// </summary>
    Task RevokeGrantAsync(
        long grantId,
        string reason,
        string revokedBy,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Null is the result type's way of reporting that no license detail was found for the grant
    /// id.
    /// </summary>
    Task<LicenseAdministrationDetail?> GetLicenseAdministrationAsync(
        long grantId,
        CancellationToken cancellationToken = default);

    Task SaveLicenseAsync(
        SaveLicenseRequest request,
        CancellationToken cancellationToken = default);

    Task ReleaseAssignmentAsync(
        long assignmentId,
        string releasedBy,
        CancellationToken cancellationToken = default);

    Task<IReadOnlyList<RhoProduct>> ListProductsAsync(
        CancellationToken cancellationToken = default);

    Task<IReadOnlyList<EntitlementDefinition>> ListDefinitionsAsync(
        long productId,
        CancellationToken cancellationToken = default);

    Task<ProductAdministrationDetail?> GetProductAdministrationAsync(
        long productId,
        CancellationToken cancellationToken = default);

    Task<long> SaveProductAsync(
        SaveProductRequest request,
        CancellationToken cancellationToken = default);

    Task<long> SaveEntitlementDefinitionAsync(
        SaveEntitlementDefinitionRequest request,
        CancellationToken cancellationToken = default);

    Task<long> SavePlanAsync(
        SavePlanRequest request,
        CancellationToken cancellationToken = default);

    Task<CustomerEntitlementSummary?> GetCustomerSummaryAsync(
        string customerKey,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Matches on an already normalized sign-in value, so callers must normalize input the same way
    /// it was normalized when stored.
    /// </summary>
    Task<UserAccount?> FindUserByNormalizedSignInAsync(
        string normalizedSignIn,
        CancellationToken cancellationToken = default);

    Task<IReadOnlyList<AuthenticatedCustomerMembership>> ListMembershipsAsync(
        long userId,
        CancellationToken cancellationToken = default);

    Task RecordSuccessfulSignInAsync(
        long userId,
        DateTime utcNow,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The lockout threshold and duration are passed in, so lockout policy is set by the caller
    /// rather than fixed in storage.
    /// </summary>
    Task RecordFailedSignInAsync(
        long userId,
        DateTime utcNow,
        int lockoutThreshold,
        TimeSpan lockoutDuration,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Only a hash of the session token is stored, along with its creation and expiry instants.
    /// </summary>
    Task CreateSessionAsync(
        long userId,
        IdentityClientKind clientKind,
        string tokenHash,
        DateTime createdUtc,
        DateTime expiresUtc,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Looks the identity up by token hash and judges it against utcNow, so an expired session can
    /// resolve to null.
    /// </summary>
    Task<AuthenticatedIdentity?> FindIdentityBySessionTokenHashAsync(
        string tokenHash,
        DateTime utcNow,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes both the raw and the normalized email, a password hash and a verification token hash;
    /// the boolean reports whether an account was created.
    /// </summary>
    Task<bool> CreateCustomerAccountAsync(
        string displayName,
        string email,
        string normalizedEmail,
        string passwordHash,
        string customerName,
        string verificationTokenHash,
        DateTime verificationExpiresUtc,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Verification is matched by token hash and checked against the supplied utcNow.
    /// </summary>
    Task<bool> VerifyCustomerEmailAsync(
        string verificationTokenHash,
        DateTime utcNow,
        CancellationToken cancellationToken = default);

    Task<bool> IsEmailVerifiedAsync(long userId, CancellationToken cancellationToken = default);

    Task<AdministrationDashboardSnapshot> GetAdministrationDashboardAsync(
        DateTime utcNow,
        CancellationToken cancellationToken = default);

    Task<PageResult<CustomerListItem>> SearchCustomersAsync(
        CustomerSearchRequest request,
        CancellationToken cancellationToken = default);

    Task<CustomerAdministrationDetail?> GetCustomerDetailAsync(
        long customerId,
        CancellationToken cancellationToken = default);

    Task<long> SaveCustomerAsync(
        SaveCustomerRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The password hash travels separately from the member request, so hashing happens before this
    /// call.
    /// </summary>
    Task<long> SaveCustomerMemberAsync(
        SaveCustomerMemberRequest request,
        string passwordHash,
        CancellationToken cancellationToken = default);

    Task SetCustomerStatusAsync(
        SetCustomerStatusRequest request,
        CancellationToken cancellationToken = default);

    Task ReleaseDeviceAsync(
        ReleaseDeviceRequest request,
        CancellationToken cancellationToken = default);

    Task<IReadOnlyList<ProductPlanSummary>> ListProductPlansAsync(
        bool publicOnly,
        CancellationToken cancellationToken = default);

    Task ScheduleSubscriptionCancellationAsync(
        CustomerCancellationRequest request,
        string actor,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Ownership and the actor's name come from the caller; the returned prepared checkout is what
    /// CreateCheckoutAsync consumes.
    /// </summary>
    Task<PreparedPlanCheckout> PreparePlanCheckoutAsync(
        long customerId,
        long planId,
        bool actorIsOwner,
        string actor,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Links a prepared payment to the provider and session id returned by the hosted checkout.
    /// </summary>
    Task AttachHostedPaymentSessionAsync(
        long paymentId,
        BillingPaymentProvider provider,
        string providerSessionId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Receives the notification produced by ReadNotification after the provider signature check.
    /// </summary>
    Task ApplyPaymentNotificationAsync(
        CommercePaymentNotification notification,
        CancellationToken cancellationToken = default);
}
