/*
 * Declares the asynchronous contract for entitlement checks and reservations, leases, catalog and
 * subscription upkeep, license and customer administration, and customer self-service. Every
 * member returns a Task and ends with an optional CancellationToken that defaults to none, so each
 * call can be awaited and abandoned. The five members named with "My" take the caller's access
 * token as an argument on each call, and the interface has no member for setting a token on the
 * client itself.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;

namespace ZenteVan.WebClient;

public interface IRhoEntitlementClient
{
    Task<ZenteVanReadiness> GetReadinessAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes the same EntitlementCheckRequest type as ReserveAsync, so one request object can be
    /// built once and passed to either call.
    /// </summary>
    Task<EntitlementDecision> EvaluateAsync(EntitlementCheckRequest request, CancellationToken cancellationToken = default);
    Task<EntitlementReservationResult> ReserveAsync(EntitlementCheckRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Commit and release return a bare Task, so the caller gets nothing back except completion or
    /// an exception.
    /// </summary>
    Task CommitAsync(EntitlementCommitRequest request, CancellationToken cancellationToken = default);
    Task ReleaseAsync(EntitlementReleaseRequest request, CancellationToken cancellationToken = default);
    Task<SignedEntitlementLease> IssueLeaseAsync(EntitlementLeaseRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes no lease or request argument, so the key it returns is not chosen per lease by the
    /// caller.
    /// </summary>
    Task<EntitlementLeaseKey> GetLeaseKeyAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// For this and the other members returning Task&lt;long&gt;, the long is the only value the
    /// caller gets back from the operation.
    /// </summary>
    Task<long> ActivateSubscriptionAsync(SubscriptionActivationRequest request, CancellationToken cancellationToken = default);
    Task<long> UpsertCustomerCatalogAsync(CustomerCatalogUpsertRequest request, CancellationToken cancellationToken = default);
    Task<long> UpsertPlanCatalogAsync(PlanCatalogUpsertRequest request, CancellationToken cancellationToken = default);
    Task SetSubscriptionStateAsync(SubscriptionStateRequest request, CancellationToken cancellationToken = default);
    Task<long> GrantAdministrativeAsync(AdministrativeGrantRequest request, CancellationToken cancellationToken = default);
    Task<long> AssignAsync(AssignmentRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Unlike most members, takes separate arguments instead of a request object: the numeric grant
    /// id plus free-text reason and actor strings.
    /// </summary>
    Task RevokeGrantAsync(long grantId, string reason, string actor, CancellationToken cancellationToken = default);
    Task<LicenseAdministrationDetail> GetLicenseAdministrationAsync(long grantId, CancellationToken cancellationToken = default);
    Task SaveLicenseAsync(SaveLicenseRequest request, CancellationToken cancellationToken = default);
    Task<IReadOnlyList<RhoProduct>> ListProductsAsync(CancellationToken cancellationToken = default);
    Task<IReadOnlyList<EntitlementDefinition>> ListDefinitionsAsync(long productId, CancellationToken cancellationToken = default);
    Task<ProductAdministrationDetail> GetProductAdministrationAsync(long productId, CancellationToken cancellationToken = default);
    Task<long> SaveProductAsync(SaveProductRequest request, CancellationToken cancellationToken = default);
    Task<long> SaveEntitlementDefinitionAsync(SaveEntitlementDefinitionRequest request, CancellationToken cancellationToken = default);
    Task<long> SavePlanAsync(SavePlanRequest request, CancellationToken cancellationToken = default);
    Task<CustomerEntitlementSummary> GetCustomerSummaryAsync(string customerKey, CancellationToken cancellationToken = default);
    /// <summary>
    /// The administrator and customer sign-in members take the same AdministrationSignInRequest
    /// type but return different result types.
    /// </summary>
    Task<AuthenticatedIdentity> SignInAdministratorAsync(AdministrationSignInRequest request, CancellationToken cancellationToken = default);
    Task<CustomerSignInResult> SignInCustomerAsync(AdministrationSignInRequest request, CancellationToken cancellationToken = default);
    Task<CustomerRegistrationResult> RegisterCustomerAsync(CustomerRegistrationRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes a single token string and reports the outcome only as a bool.
    /// </summary>
    Task<bool> VerifyCustomerEmailAsync(string token, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes the customer id in addition to the access token; GetCustomerDetailAsync returns the
    /// same detail type from the id alone.
    /// </summary>
    Task<CustomerAdministrationDetail> GetMyCustomerAsync(string accessToken, long customerId, CancellationToken cancellationToken = default);
    Task<IReadOnlyList<ProductPlanSummary>> GetMyPublicPlansAsync(string accessToken, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes the same ReleaseDeviceRequest type as ReleaseDeviceAsync, adding only the access
    /// token.
    /// </summary>
    Task ReleaseMyDeviceAsync(string accessToken, ReleaseDeviceRequest request, CancellationToken cancellationToken = default);
    Task CancelMySubscriptionAsync(string accessToken, CustomerCancellationRequest request, CancellationToken cancellationToken = default);
    Task<DesktopAccessResult> ActivateDesktopAsync(DesktopAccessRequest request, CancellationToken cancellationToken = default);
    Task<AdministrationDashboardSnapshot> GetAdministrationDashboardAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Returns a single PageResult of customer list items instead of a complete list.
    /// </summary>
    Task<PageResult<CustomerListItem>> SearchCustomersAsync(CustomerSearchRequest request, CancellationToken cancellationToken = default);
    Task<CustomerAdministrationDetail> GetCustomerDetailAsync(long customerId, CancellationToken cancellationToken = default);
    Task<long> SaveCustomerAsync(SaveCustomerRequest request, CancellationToken cancellationToken = default);
    Task<long> SaveCustomerMemberAsync(SaveCustomerMemberRequest request, CancellationToken cancellationToken = default);
    Task SetCustomerStatusAsync(SetCustomerStatusRequest request, CancellationToken cancellationToken = default);
    Task ReleaseDeviceAsync(ReleaseDeviceRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// When publicOnly is omitted it is false, so the call is made without the public-only
    /// restriction.
    /// </summary>
    Task<IReadOnlyList<ProductPlanSummary>> ListProductPlansAsync(bool publicOnly = false, CancellationToken cancellationToken = default);
    /// <summary>
    /// Like the other "My" members, takes the access token as its first argument, ahead of the
    /// request.
    /// </summary>
    Task<PlanCheckoutResult> BeginMyPlanCheckoutAsync(string accessToken, PlanCheckoutRequest request, CancellationToken cancellationToken = default);
}
