/*
 * Calls the running service's routes through the typed HTTP client and checks their results end to
 * end: evaluation, reservations, leases, sign-in, desktop activation, catalogue, customers, grant
 * administration, subscriptions, checkout and error status codes. Every test in the class shares
 * the service instance from ServiceFixture. For that reason each test creates its own product,
 * customer or grant under unique codes and relies on no shared state. Sign and Notify go around
 * the typed client to post payment notifications with a chosen signature.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;
using ZenteVan.Logic.Entitlements;
using static ZenteVan.Tests.ServiceFixture;

namespace ZenteVan.Tests;

/// <summary>The back-end routes through RhoEntitlementHttpClient against the service this fixture starts.</summary>
public class ServiceTests(ServiceFixture service) : IClassFixture<ServiceFixture>
{
    /// <summary>
    /// The shared client carries the correct API and admin keys.
    /// </summary>
    private readonly ZenteVan.WebClient.RhoEntitlementHttpClient client = service.Client;

    /// <summary>
    /// Creates a fresh catalogue product and grants it to a new customer key. The grant runs from a
    /// minute ago to 30 days ahead, so it is already in effect, and carries its own exports quota
    /// (10 by default) and a limit of 1 for application.access.
    /// </summary>
    private async Task<(string CustomerKey, string Code, long GrantId)> GrantedAsync(decimal exports = 10)
    {
        var catalog = await service.CatalogAsync();
        var customerKey = Unique("CUSTOMER");
        var grantId = await client.GrantAdministrativeAsync(new AdministrativeGrantRequest(customerKey, "Customer " + customerKey, catalog.Code, "Product " + catalog.Code, EntitlementScopeType.Customer,
            "", "", "test grant", DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddDays(30), false,
            [Policy("exports", EntitlementPolicyType.UsageQuota, exports), Policy("application.access", EntitlementPolicyType.Limit, 1)], "admin"));
        return (customerKey, catalog.Code, grantId);
    }

    [Fact]
    public async Task Readiness_ReportsReady() => Assert.True((await client.GetReadinessAsync()).IsReady);

    [Fact]
    public async Task Evaluate_AllowsWithinGrantAndDeniesBeyond()
    {
        var (customerKey, code, _) = await GrantedAsync();
        // With a quota of 10 and nothing used, 10 is allowed and 11 is over. An unknown customer
        // key comes back as a decision reason, not as an error.
        Assert.True((await client.EvaluateAsync(new EntitlementCheckRequest(customerKey, code, "exports", 10))).IsAllowed);
        Assert.Equal(EntitlementDecisionReason.UsageLimitExceeded, (await client.EvaluateAsync(new EntitlementCheckRequest(customerKey, code, "exports", 11))).Reason);
        Assert.Equal(EntitlementDecisionReason.ProductNotEntitled, (await client.EvaluateAsync(new EntitlementCheckRequest("NOBODY", code, "exports"))).Reason);
    }

    [Fact]
    public async Task Reservations_ReserveCommitRelease()
    {
        var (customerKey, code, _) = await GrantedAsync();
        // The first reservation, r1, holds 6 of the 10 exports. Repeating r1 returns that same
        // reservation, and r2 would bring the total to 12, so it is refused. After 4 of r1 are
        // committed, r3 is reserved and then released. A final evaluation for the default quantity
        // of 1 shows 4 used, nothing held and 10 − 4 − 1 = 5 remaining.
        var first = await client.ReserveAsync(new EntitlementCheckRequest(customerKey, code, "exports", 6, IdempotencyKey: "r1"));
        Assert.True((await client.ReserveAsync(new EntitlementCheckRequest(customerKey, code, "exports", 6, IdempotencyKey: "r1"))).IsExisting);
        Assert.False((await client.ReserveAsync(new EntitlementCheckRequest(customerKey, code, "exports", 6, IdempotencyKey: "r2"))).Decision.IsAllowed);
        await client.CommitAsync(new EntitlementCommitRequest(first.ReservationKey, 4, "c1"));
        var second = await client.ReserveAsync(new EntitlementCheckRequest(customerKey, code, "exports", 6, IdempotencyKey: "r3"));
        await client.ReleaseAsync(new EntitlementReleaseRequest(second.ReservationKey, "l1"));
        var after = await client.EvaluateAsync(new EntitlementCheckRequest(customerKey, code, "exports"));
        Assert.Equal((4m, 0m, 5m), (after.UsedQuantity, after.ReservedQuantity, after.Remaining));
        // A released reservation can no longer be committed; the client turns the error status
        // into an HttpRequestException.
        await Assert.ThrowsAsync<HttpRequestException>(() => client.CommitAsync(new EntitlementCommitRequest(second.ReservationKey, 1, "c2")));
    }

    [Fact]
    public async Task Lease_IsIssuedAndVerifiesWithThePublishedKey()
    {
        var (customerKey, code, _) = await GrantedAsync();
        var lease = await client.IssueLeaseAsync(new EntitlementLeaseRequest(customerKey, code, EntitlementLeaseBinding.Device, "DEV-9", 60, "DEV-9"));
        // The lease verifies with the key the service publishes, and its payload lists only
        // application.access, not the exports quota.
        Assert.True(EntitlementLeaseService.Verify(lease, (await client.GetLeaseKeyAsync()).PublicKeyPem, out var payload));
        Assert.Equal("application.access", payload!.Entitlements.Single().Code);
    }

    [Fact]
    public async Task AdministratorSignIn_LocksOutAfterFiveWrongPasswords()
    {
        // The built-in administrator signs in as super admin; after that, a customer account is
        // tried on the administrator sign-in.
        Assert.True((await client.SignInAdministratorAsync(new AdministrationSignInRequest("admin", AdminPassword, IdentityClientKind.WebAdministration)))!.IsSuperAdmin);
        var (email, password, _, _) = await service.CustomerAsync();
        for (var i = 0; i < 5; i++) Assert.Null(await client.SignInAdministratorAsync(new AdministrationSignInRequest(email, "wrong-password-1", IdentityClientKind.WebAdministration)));
        // After five failures, even the correct password yields null for that account.
        Assert.Null(await client.SignInAdministratorAsync(new AdministrationSignInRequest(email, password, IdentityClientKind.WebAdministration)));
    }

    [Fact]
    public async Task Customer_RegistersVerifiesAndSignsIn()
    {
        var (email, password, session, customerId) = await service.CustomerAsync();
        Assert.Equal(customerId, (await client.GetMyCustomerAsync(session.AccessToken, customerId))!.Customer.Id);
        // The registration answer never carries the token; a used or made-up token and a second registration are refused.
        Assert.False(await client.VerifyCustomerEmailAsync(service.VerificationCode(email)));
        Assert.False((await client.RegisterCustomerAsync(new CustomerRegistrationRequest(email, "Again", null, password))).Succeeded);
        Assert.False((await client.RegisterCustomerAsync(new CustomerRegistrationRequest("not-an-email", "Test Person", null, password))).Succeeded);
    }

    [Fact]
    public async Task DesktopActivation_StartsTrialAndHoldsTheDeviceLimit()
    {
        var catalog = await service.CatalogAsync();
        var (email, password, _, _) = await service.CustomerAsync();
        // Each activation uses the customer's e-mail and password for the catalogue product; trial
        // asks for a trial to start, and release names a device to free.
        DesktopAccessRequest Request(string device, bool trial = false, long? release = null) => new(email, password, null, catalog.Code, device, "Laptop", "linux", 600, trial, release);
        // A customer with no plan or trial has no entitlement yet.
        Assert.Equal(DesktopAccessOutcome.NoEntitlement, (await client.ActivateDesktopAsync(Request("DEV-1"))).Outcome);
        var first = await client.ActivateDesktopAsync(Request("DEV-1", trial: true));
        Assert.Equal((DesktopAccessOutcome.Allowed, 14), (first.Outcome, first.TrialDays));
        Assert.True(EntitlementLeaseService.Verify(first.Lease!, (await client.GetLeaseKeyAsync()).PublicKeyPem, out _));
        // The trial allows one device, so DEV-2 needs a slot. The answer lists the active devices,
        // and naming DEV-1's id as the one to release admits DEV-2.
        var full = await client.ActivateDesktopAsync(Request("DEV-2"));
        Assert.Equal(DesktopAccessOutcome.LicenseSlotRequired, full.Outcome);
        Assert.Equal(DesktopAccessOutcome.Allowed, (await client.ActivateDesktopAsync(Request("DEV-2", release: full.ActiveDevices!.Single().DeviceId))).Outcome);
        // The with expression copies the request with only the password changed.
        Assert.Equal(DesktopAccessOutcome.InvalidCredentials, (await client.ActivateDesktopAsync(Request("DEV-3") with { Password = "wrong-password-1" })).Outcome);
    }

    [Fact]
    public async Task Catalogue_ListsProductsDefinitionsAndPlans()
    {
        var catalog = await service.CatalogAsync();
        Assert.Contains(await client.ListProductsAsync(), product => product.Code == catalog.Code);
        // Only application.access is saved directly as a definition. The test expects exports to
        // be listed after it, coming from the paid plan's policy that names it.
        Assert.Equal(["application.access", "exports"], (await client.ListDefinitionsAsync(catalog.ProductId)).Select(item => item.Code));
        Assert.Equal(2, (await client.GetProductAdministrationAsync(catalog.ProductId))!.Plans.Count);
        // The public-only listing shows just the paid plan for this product.
        Assert.Contains(await client.ListProductPlansAsync(publicOnly: true), item => item.Product.Code == catalog.Code && item.Plans.Single().Id == catalog.PaidPlanId);
    }

    [Fact]
    public async Task Customers_SaveSearchMembersAndStatus()
    {
        var key = Unique("ACME");
        var id = await client.SaveCustomerAsync(new SaveCustomerRequest(null, key, "Acme " + key, "owner@acme.test", true));
        var member = await client.SaveCustomerMemberAsync(new SaveCustomerMemberRequest(id, null, null, "acme-" + key, "Acme Owner", "owner@acme.test", CustomerMemberRole.Owner, "acme-password-1", "admin", "new owner"));
        Assert.Equal(member, (await client.GetCustomerDetailAsync(id))!.Members.Single().MembershipId);
        Assert.Single((await client.SearchCustomersAsync(new CustomerSearchRequest(key))).Items);
        await client.SetCustomerStatusAsync(new SetCustomerStatusRequest(id, false, "admin", "closed"));
        // Once the customer is marked inactive, a search that excludes inactive customers finds
        // nothing for its key.
        Assert.Empty((await client.SearchCustomersAsync(new CustomerSearchRequest(key, IncludeInactive: false))).Items);
    }

    [Fact]
    public async Task Grants_ReadSaveAssignReleaseRevoke()
    {
        var (customerKey, code, grantId) = await GrantedAsync();
        var detail = await client.GetLicenseAdministrationAsync(grantId);
        // The license is saved with only an exports policy of 50, and the read-back shows that as
        // its single entitlement.
        await client.SaveLicenseAsync(new SaveLicenseRequest(grantId, null, EntitlementGrantSource.Administrative, EntitlementGrantStatus.Active, EntitlementScopeType.Customer, null, null, "more",
            detail!.License.StartsUtc, detail.License.EndsUtc, null, "admin", [Policy("exports", EntitlementPolicyType.UsageQuota, 50)]));
        Assert.Equal(50m, (await client.GetLicenseAdministrationAsync(grantId))!.Entitlements.Single().NumericValue);
        await client.AssignAsync(new AssignmentRequest(grantId, EntitlementScopeType.Device, "DEV-A", "Desk"));
        var device = (await client.GetLicenseAdministrationAsync(grantId))!.DeviceAssignments.Single();
        await client.ReleaseDeviceAsync(new ReleaseDeviceRequest(device.DeviceId, null, "admin", "replaced"));
        Assert.Empty((await client.GetLicenseAdministrationAsync(grantId))!.DeviceAssignments);
        await client.RevokeGrantAsync(grantId, "refund", "admin");
        Assert.Equal(EntitlementGrantStatus.Revoked, (await client.GetLicenseAdministrationAsync(grantId))!.License.Status);
        // An unknown grant id reads back as null rather than throwing.
        Assert.Null(await client.GetLicenseAdministrationAsync(999999));
    }

    [Fact]
    public async Task Subscriptions_ActivateSuspendCancelAndDashboard()
    {
        var (_, _, session, customerId) = await service.CustomerAsync();
        var customerKey = session.Identity.Memberships.Single().CustomerKey;
        var code = Unique("SUB");
        // The product code is new here. The activation names the product and its plan and carries
        // the exports policy, and evaluation is allowed straight afterwards. The period ends in 20
        // days, which puts it in the dashboard's expiring licenses.
        var subscriptionId = await client.ActivateSubscriptionAsync(new SubscriptionActivationRequest(customerKey, "Customer", code, "Product " + code, "MONTHLY", "Monthly",
            DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddDays(20), null, BillingSubscriptionStatus.Active, BillingEnrollmentSource.OfflinePayment, "EXT-1",
            [new EntitlementPolicySeed("exports", "Exports", EntitlementPolicyType.UsageQuota, 5, false, true)]));
        Assert.True((await client.EvaluateAsync(new EntitlementCheckRequest(customerKey, code, "exports"))).IsAllowed);
        Assert.Contains((await client.GetAdministrationDashboardAsync()).ExpiringLicenses, item => item.ProductCode == code);
        // Suspending under the same external id, EXT-1, turns evaluation into ProductSuspended.
        await client.SetSubscriptionStateAsync(new SubscriptionStateRequest(customerKey, code, "EXT-1", BillingSubscriptionStatus.Suspended, DateTime.UtcNow, "unpaid", "admin"));
        Assert.Equal(EntitlementDecisionReason.ProductSuspended, (await client.EvaluateAsync(new EntitlementCheckRequest(customerKey, code, "exports"))).Reason);
        // Cancellation goes through the customer's own route with the session token.
        await client.CancelMySubscriptionAsync(session.AccessToken, new CustomerCancellationRequest(customerId, subscriptionId, "no longer needed"));
    }

    [Fact]
    public async Task Checkout_StaysUnpaidUntilASignedPaymentNotification()
    {
        var catalog = await service.CatalogAsync();
        var (_, _, session, customerId) = await service.CustomerAsync();
        var customerKey = session.Identity.Memberships.Single().CustomerKey;
        // Checkout for the paid plan needs payment, so exports stay denied until a notification is
        // accepted.
        var checkout = await client.BeginMyPlanCheckoutAsync(session.AccessToken, new PlanCheckoutRequest(customerId, catalog.PaidPlanId));
        Assert.True(checkout.RequiresPayment);
        var check = new EntitlementCheckRequest(customerKey, catalog.Code, "exports");
        Assert.False((await client.EvaluateAsync(check)).IsAllowed);

        // The session id is the last segment of the redirect URL, and its second
        // underscore-separated part is parsed as the notification's first field: an id of "cs_42"
        // gives 42.
        var sessionId = checkout.RedirectUrl!.Split('/')[^1];
        var payload = JsonSerializer.Serialize(new CommercePaymentNotification(long.Parse(sessionId.Split('_')[1]), "evt-1", sessionId, "pay-1", "cus-1", true, DateTime.UtcNow, 1900, "USD"));
        // A forged signature gets 400 and changes nothing; the HMAC signature gets 204 and exports
        // become allowed.
        Assert.Equal(HttpStatusCode.BadRequest, (await Notify(payload, "forged")).StatusCode);
        Assert.False((await client.EvaluateAsync(check)).IsAllowed);
        Assert.Equal(HttpStatusCode.NoContent, (await Notify(payload, Sign(payload))).StatusCode);
        Assert.True((await client.EvaluateAsync(check)).IsAllowed);
    }

    [Fact]
    public async Task CustomerRoutes_ServeOnlyTheSignedInCustomers()
    {
        var (_, _, session, customerId) = await service.CustomerAsync();
        var (_, _, other, otherId) = await service.CustomerAsync();
        Assert.NotNull(await client.GetMyCustomerAsync(session.AccessToken, customerId));
        // Another customer's id under this session's token reads back as null.
        Assert.Null(await client.GetMyCustomerAsync(session.AccessToken, otherId));
        await Assert.ThrowsAsync<HttpRequestException>(() => client.GetMyPublicPlansAsync("not-a-session"));
        Assert.NotEmpty(await client.GetMyPublicPlansAsync(other.AccessToken));
        // A device id that this customer does not hold is answered with 404.
        var refused = await Assert.ThrowsAsync<HttpRequestException>(() => client.ReleaseMyDeviceAsync(other.AccessToken, new ReleaseDeviceRequest(424242, null, "x", "y")));
        Assert.Equal(HttpStatusCode.NotFound, refused.StatusCode);
    }

    [Fact]
    public async Task Errors_WrongKeysAndEmptyFieldsAreRefused()
    {
        // Runs a call that must throw and returns the status code carried by the
        // HttpRequestException.
        async Task<HttpStatusCode?> Refused(Func<Task> call) => (await Assert.ThrowsAsync<HttpRequestException>(call)).StatusCode;
        Assert.Equal(HttpStatusCode.Unauthorized, await Refused(() => service.Connect(ApiKey, "wrong").ListProductsAsync()));
        Assert.Equal(HttpStatusCode.Unauthorized, await Refused(() => service.Connect("", AdminKey).EvaluateAsync(new EntitlementCheckRequest("C", "P", "E"))));
        Assert.Equal(HttpStatusCode.BadRequest, await Refused(() => client.SaveProductAsync(new SaveProductRequest(null, "", "Name", null, RhoProductKind.Desktop, null, true, "admin"))));
        // This reservation has no idempotency key, unlike the ones accepted above.
        Assert.Equal(HttpStatusCode.BadRequest, await Refused(() => client.ReserveAsync(new EntitlementCheckRequest("C", "P", "E"))));
        Assert.Equal(HttpStatusCode.BadRequest, await Refused(() => client.RevokeGrantAsync(1, "", "")));
        Assert.Equal(HttpStatusCode.NotFound, await Refused(() => client.SetCustomerStatusAsync(new SetCustomerStatusRequest(999999, false, "admin", "x"))));
    }

    /// <summary>The signature the test's gateway expects: hex HMAC-SHA256 of the payload under the test's secret.</summary>
    private static string Sign(string payload) =>
        Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(PaymentSecret), Encoding.UTF8.GetBytes(payload)));

    /// <summary>
    /// Posts the raw JSON with the chosen signature header through a fresh factory client instead
    /// of the typed client, and returns the response whatever its status so tests can assert on it.
    /// </summary>
    private async Task<HttpResponseMessage> Notify(string payload, string signature)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, "api/v1/billing/notifications") { Content = new StringContent(payload, Encoding.UTF8, "application/json") };
        request.Headers.Add("X-Payment-Signature", signature);
        return await service.Factory.CreateClient().SendAsync(request);
    }
}
