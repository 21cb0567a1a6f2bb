/*
 * Starts one in-process instance of the service for a test class and offers helpers that build
 * catalogue data and customer accounts through its HTTP client. The constructor creates a
 * temporary folder and writes a fresh lease signing key into it. It points the database, lease key
 * and mail pickup settings at that folder, swaps in a payment gateway keyed by PaymentSecret, and
 * creates the administrator straight through the repository. CustomerAsync depends on
 * VerificationCode, which finds the code in the e-mails the service writes to the pickup folder.
 * Dispose stops the service first and then removes the folder.
 */
using System.Security.Cryptography;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using ZenteVan.Api;
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;
using ZenteVan.Logic.Billing;
using ZenteVan.Logic.Identity;
using ZenteVan.PaymentGateway.StandIn;
using ZenteVan.WebClient;

namespace ZenteVan.Tests;

/// <summary>Starts the ZenteVan service on a fresh store in a temporary folder, with a lease key this fixture makes.</summary>
public sealed class ServiceFixture : IDisposable
{
    /// <summary>
    /// The host is configured with these fixed keys; tests use them to connect, to sign in as
    /// administrator and to sign payment notifications.
    /// </summary>
    public const string ApiKey = "test-entitlement-key", AdminKey = "test-admin-key", PaymentSecret = "test-payment-secret", AdminPassword = "Admin-Passw0rd-1";
    public readonly string Folder = Directory.CreateTempSubdirectory("zentevan-").FullName;
    public readonly WebApplicationFactory<Program> Factory;

    public ServiceFixture()
    {
        using var key = RSA.Create(2048);
        // The key is written as a PKCS#8 PEM file, and its path is given to the service as the
        // lease private key.
        File.WriteAllText(Path.Combine(Folder, "lease.pem"), key.ExportPkcs8PrivateKeyPem());
        Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(host => host
            .UseSetting("ZenteVan:DatabasePath", Path.Combine(Folder, "zentevan.db"))
            .UseSetting("ZenteVan:ApiKey", ApiKey).UseSetting("ZenteVan:AdminApiKey", AdminKey)
            .UseSetting("ZenteVan:Leases:KeyId", "test-key").UseSetting("ZenteVan:Leases:PrivateKeyPath", Path.Combine(Folder, "lease.pem"))
            .UseSetting("ZenteVan:Mail:PickupDirectory", Path.Combine(Folder, "mail"))
            // The service's own gateway refuses every notification; the tests hand it one with their secret.
            .ConfigureTestServices(services => services.AddSingleton<ICommercePaymentGateway>(new UnpaidPaymentGateway(PaymentSecret, "http://127.0.0.1/checkout"))));
        // Client carries the correct keys; Connect lets tests build clients with wrong or empty
        // ones.
        Client = Connect(ApiKey, AdminKey);
        // The administrator goes straight into the store from the service's container, with a
        // hashed password; the constructor cannot await, so it blocks on the task.
        Factory.Services.GetRequiredService<SqliteZenteVanRepository>().CreateAdministratorAsync("admin", "Administrator", new PlatformPasswordHasher().Hash(AdminPassword)).GetAwaiter().GetResult();
    }

    public RhoEntitlementHttpClient Client { get; }

    public RhoEntitlementHttpClient Connect(string apiKey, string adminKey) =>
        new(Factory.CreateClient(), new ZenteVanClientOptions { BaseAddress = Factory.Server.BaseAddress, ApiKey = apiKey, AdminApiKey = adminKey });

    /// <summary>
    /// The result is the prefix, a dash and the first eight hex digits of a new GUID in upper case,
    /// for example "PRODUCT-3F9A01BC". One service serves the whole test class, so unique codes
    /// keep the tests out of each other's data.
    /// </summary>
    public static string Unique(string prefix) => prefix + "-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

    /// <summary>
    /// Builds a grant policy with additive merge, Deny on overage and a calendar-month window.
    /// </summary>
    public static GrantEntitlementRequest Policy(string code, EntitlementPolicyType type, decimal? value) =>
        new(code, type, value, false, true, EntitlementMergeStrategy.AdditiveNumeric, EntitlementOverageBehavior.Deny, EntitlementWindowType.CalendarMonth);

    /// <summary>A desktop product with an offline "application.access" and an "exports" quota, a 14-day trial plan (1 device) and a public paid plan (2 devices).</summary>
    public async Task<(long ProductId, string Code, long TrialPlanId, long PaidPlanId)> CatalogAsync()
    {
        var code = Unique("PRODUCT");
        var productId = await Client.SaveProductAsync(new SaveProductRequest(null, code, "Product " + code, null, RhoProductKind.Desktop, null, true, "admin"));
        await Client.SaveEntitlementDefinitionAsync(new SaveEntitlementDefinitionRequest(null, productId, "application.access", "Application access", null, EntitlementValueType.Number,
            EntitlementPolicyType.Limit, EntitlementMergeStrategy.MaximumNumeric, EntitlementScopeType.Device, false, true, true, "admin"));
        var trial = await Client.SavePlanAsync(new SavePlanRequest(null, productId, "TRIAL", "Trial", null, BillingTermType.Trial, BillingInterval.OneTime, null, null, 14, 7, "USD", 0,
            true, false, 0, null, null, [Policy("application.access", EntitlementPolicyType.Limit, 1)], "admin"));
        // The amount 1900 is the one that the checkout test's payment notification reports.
        var paid = await Client.SavePlanAsync(new SavePlanRequest(null, productId, "PRO", "Pro", null, BillingTermType.Recurring, BillingInterval.Monthly, null, null, null, 7, "usd", 1900,
            true, true, 1, null, null, [Policy("application.access", EntitlementPolicyType.Limit, 2), Policy("exports", EntitlementPolicyType.UsageQuota, 10)], "admin"));
        return (productId, code, trial, paid);
    }

    /// <summary>Registers a customer account, verifies it with the code from the e-mail the service wrote, and signs in.</summary>
    public async Task<(string Email, string Password, CustomerSignInResult Session, long CustomerId)> CustomerAsync()
    {
        var email = Unique("person").ToLowerInvariant() + "@example.test";
        const string password = "customer-password-1";
        Assert.True((await Client.RegisterCustomerAsync(new CustomerRegistrationRequest(email, "Test Person", "Company " + email, password))).Succeeded);
        Assert.True(await Client.VerifyCustomerEmailAsync(VerificationCode(email)));
        var session = await Client.SignInCustomerAsync(new AdministrationSignInRequest(email, password, IdentityClientKind.CustomerWeb));
        // Single expects a fresh registration to yield exactly one customer membership for the
        // account.
        var customerId = (await Client.GetCustomerSummaryAsync(session!.Identity.Memberships.Single().CustomerKey))!.Customer.Id;
        return (email, password, session, customerId);
    }

    public string VerificationCode(string email)
    {
        // Single throws unless exactly one written e-mail has a "To:" line for the address; unique
        // addresses keep that true.
        var mail = Directory.GetFiles(Path.Combine(Folder, "mail")).Select(File.ReadAllLines).Single(lines => lines.Contains("To: " + email));
        // The code is taken from the line two below the prompt line.
        return mail[Array.IndexOf(mail, "Enter this verification code to verify your e-mail address:") + 2];
    }

    public void Dispose()
    {
        Factory.Dispose();
        // If the delete throws an IOException, for example because a file is still locked, the
        // folder is left in place instead of failing teardown.
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
