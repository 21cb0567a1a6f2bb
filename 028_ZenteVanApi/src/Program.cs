/*
 * Hosts the ZenteVan HTTP API on a SQLite store, or, in create-administrator mode, only writes an
 * administrator record and exits. The services are singletons built on first resolution, so
 * configuration is read once the host is built. Every request passes first through a handler that
 * turns the listed exceptions into problem responses, then through a header-key check on the
 * admin, entitlement and registration paths, and then reaches its endpoint. The customer routes
 * authenticate a bearer session instead and only return customers that the signed-in user is a
 * member of.
 */
using System.Security.Cryptography;
using System.Text;
using Microsoft.Data.Sqlite;
using ZenteVan.Api;
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;
using ZenteVan.Logic.Administration;
using ZenteVan.Logic.Billing;
using ZenteVan.Logic.Entitlements;
using ZenteVan.Logic.Identity;
using ZenteVan.Logic.Repositories;
using ZenteVan.PaymentGateway.StandIn;
using ZenteVan.WebClient;

// "create-administrator <user name> <password>" makes (or resets) a platform administrator and exits.
var createAdministrator = args.Length >= 3 && args[0] == "create-administrator";
// The first three arguments are removed before the host sees the rest, so "create-administrator
// name secret --x=y" passes only "--x=y" on as configuration.
var builder = WebApplication.CreateBuilder(createAdministrator ? args[3..] : args);

// Settings are read when the services are first built, after every configuration source is in.
builder.Services.AddSingleton(services =>
{
    var configuration = services.GetRequiredService<IConfiguration>();
    // The database path is resolved against the content root, with a default when the setting is
    // absent. Path.Combine keeps an absolute configured path as it is.
    var path = Path.Combine(builder.Environment.ContentRootPath, configuration["ZenteVan:DatabasePath"] ?? "data/zentevan.db");
    Directory.CreateDirectory(Path.GetDirectoryName(path)!);
    var store = new SqliteZenteVanRepository(path);
    store.EnsureSchema();
    return store;
});
// The interface resolves to the same singleton instance, so both names share one store.
builder.Services.AddSingleton<IZenteVanRepository>(services => services.GetRequiredService<SqliteZenteVanRepository>());
builder.Services.AddSingleton(services =>
{
    var section = services.GetRequiredService<IConfiguration>().GetSection("ZenteVan:Leases");
    var options = new EntitlementLeaseOptions();
    // The configuration section is bound first, and then the file contents replace PrivateKeyPem,
    // but only when the named file exists.
    section.Bind(options);
    var keyPath = section["PrivateKeyPath"];
    // A key file that is named but missing leaves the options partially configured, which readiness reports.
    if (!string.IsNullOrWhiteSpace(keyPath) && File.Exists(Path.Combine(builder.Environment.ContentRootPath, keyPath)))
        options.PrivateKeyPem = File.ReadAllText(Path.Combine(builder.Environment.ContentRootPath, keyPath));
    return options;
});
builder.Services.AddSingleton<ICommercePaymentGateway>(services =>
{
    var configuration = services.GetRequiredService<IConfiguration>();
    // No notification secret: the stand-in refuses every payment notification.
    return new UnpaidPaymentGateway(string.Empty, configuration["ZenteVan:Payments:CheckoutBaseUrl"] ?? "http://127.0.0.1/checkout");
});
// The remaining services are registered by type, and their dependencies are resolved from the
// registrations above.
builder.Services.AddSingleton<PlatformPasswordHasher>();
builder.Services.AddSingleton<AdministrationIdentityService>();
builder.Services.AddSingleton<EntitlementLeaseService>();
builder.Services.AddSingleton<EntitlementService>();
builder.Services.AddSingleton<DesktopAccessService>();
builder.Services.AddSingleton<ZenteVanAdministrationService>();
builder.Services.AddSingleton<CommerceCheckoutService>();
builder.Services.AddSingleton<VerificationMailer>();
builder.Services.AddProblemDetails();

// Building the host registers the services; none of the singletons is created yet.
var app = builder.Build();
// The store file and its tables are created on start.
var store = app.Services.GetRequiredService<SqliteZenteVanRepository>();

// This mode returns before any middleware or route is added, so the web server never starts.
if (createAdministrator)
{
    var id = await store.CreateAdministratorAsync(args[1], args[1], app.Services.GetRequiredService<PlatformPasswordHasher>().Hash(args[2]));
    Console.WriteLine($"Administrator '{args[1]}' is user {id}.");
    return;
}

// Refusals from the services and the store: 400 for a refused request, 404 for an unknown id, 409 for a taken key.
app.Use(async (context, next) =>
{
    try
    {
        // This handler is registered first, so it wraps the key check and every endpoint below.
        await next(context);
    }
    catch (Exception ex) when (ex is InvalidOperationException or ArgumentException or KeyNotFoundException or SqliteException { SqliteErrorCode: 19 })
    {
        // KeyNotFoundException gives 404 with its message, and the SQLite case gives a fixed
        // conflict text. The remaining caught types give 400 with their own message.
        var (status, detail) = ex switch
        {
            KeyNotFoundException => (StatusCodes.Status404NotFound, ex.Message),
            SqliteException => (StatusCodes.Status409Conflict, "A record with this code or key already exists."),
            _ => (StatusCodes.Status400BadRequest, ex.Message)
        };
        await Results.Problem(detail: detail, statusCode: status).ExecuteAsync(context);
    }
});

// The admin routes need the administration key, the entitlement routes and registration the service key.
app.Use(async (context, next) =>
{
    var path = context.Request.Path;
    // Registration shares the entitlement key. Every other path, including readiness, the customer
    // routes and billing notifications, passes without a header check.
    var (header, setting) = path.StartsWithSegments("/api/v1/admin") ? ("X-ElviNia-Billing-Admin-Key", "ZenteVan:AdminApiKey")
        : path.StartsWithSegments("/api/v1/entitlements") || path.StartsWithSegments("/api/v1/identity/customer/register") ? ("X-ElviNia-Entitlement-Key", "ZenteVan:ApiKey")
        : (null, null);
    if (header is not null)
    {
        var expected = app.Configuration[setting!];
        var given = context.Request.Headers[header].ToString();
        // An empty or missing setting refuses every request on that path. FixedTimeEquals returns
        // false when the byte lengths differ.
        if (string.IsNullOrEmpty(expected) || !CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(expected), Encoding.UTF8.GetBytes(given)))
        {
            await Results.Problem(detail: $"A valid {header} header is required.", statusCode: StatusCodes.Status401Unauthorized).ExecuteAsync(context);
            return;
        }
    }
    await next(context);
});

// The readiness route sits outside api/v1, so no key is needed to call it.
app.MapGet("readiness", async (EntitlementLeaseService leases, EntitlementLeaseOptions options) =>
{
    var storeReady = await store.IsReachableAsync();
    // The checks run in order, so an unreachable store is reported even when lease signing is also
    // unset. Only the last case counts as ready.
    var status = !storeReady ? "The store is not reachable."
        : options.IsPartiallyConfigured ? "Lease signing is partially configured: set both the key id and the private key."
        : !leases.IsConfigured ? "Lease signing is not configured."
        : "Ready";
    var ready = status == "Ready";
    // Any status other than "Ready" is returned with 503, so a load balancer can use the status
    // code alone.
    return Results.Json(new ZenteVanReadiness(ready, leases.IsConfigured, status, DateTime.UtcNow), statusCode: ready ? 200 : 503);
});

var api = app.MapGroup("api/v1");
api.MapPost("entitlements/evaluate", (EntitlementCheckRequest request, EntitlementService service, CancellationToken ct) => service.EvaluateAsync(request, ct));
// A reservation is created with a null second argument.
api.MapPost("entitlements/reservations", (EntitlementCheckRequest request, EntitlementService service, CancellationToken ct) => service.ReserveAsync(request, null, ct));
// Commit and release return 204 with no body. Their refusals surface through the exception
// handler.
api.MapPost("entitlements/reservations/commit", async (EntitlementCommitRequest request, EntitlementService service, CancellationToken ct) => { await service.CommitAsync(request, ct); return Results.NoContent(); });
api.MapPost("entitlements/reservations/release", async (EntitlementReleaseRequest request, EntitlementService service, CancellationToken ct) => { await service.ReleaseAsync(request, ct); return Results.NoContent(); });
api.MapPost("entitlements/leases", (EntitlementLeaseRequest request, EntitlementLeaseService service, CancellationToken ct) => service.IssueAsync(request, ct));
api.MapGet("entitlements/leases/key", (EntitlementLeaseService service) => service.GetPublicKey());

api.MapPost("identity/administrator/sign-in", async (AdministrationSignInRequest request, AdministrationIdentityService identity, CancellationToken ct) =>
    await identity.SignInAsync(request, ct) is { } user ? Results.Ok(user) : Results.Unauthorized());
api.MapPost("identity/customer/sign-in", async (AdministrationSignInRequest request, AdministrationIdentityService identity, CancellationToken ct) =>
    await identity.SignInCustomerAsync(request, ct) is { } session ? Results.Ok(session) : Results.Unauthorized());
api.MapPost("identity/customer/register", async (CustomerRegistrationRequest request, AdministrationIdentityService identity, VerificationMailer mailer, CancellationToken ct) =>
{
    var result = await identity.RegisterCustomerAsync(request, ct);
    // The token goes to the e-mail address only, never back to the caller.
    if (result.VerificationToken is not null) await mailer.SendAsync(request.Email, result.VerificationToken);
    // The record is copied with its token cleared, so the response never contains it, even when it
    // was mailed.
    return result with { VerificationToken = null };
});
api.MapPost("identity/customer/verify-email", async (CustomerEmailVerificationRequest request, AdministrationIdentityService identity, CancellationToken ct) =>
    await identity.VerifyCustomerEmailAsync(request.Token, ct) ? Results.NoContent() : Results.Problem(detail: "The verification code is invalid or has expired.", statusCode: StatusCodes.Status400BadRequest));
api.MapPost("identity/desktop/activate", (DesktopAccessRequest request, DesktopAccessService desktop, CancellationToken ct) => desktop.ActivateAsync(request, ct));

var admin = api.MapGroup("admin");
admin.MapPost("subscriptions/activate", (SubscriptionActivationRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.ActivateSubscriptionAsync(request, ct));
admin.MapPost("subscriptions/state", async (SubscriptionStateRequest request, ZenteVanAdministrationService service, CancellationToken ct) => { await service.SetSubscriptionStateAsync(request, ct); return Results.NoContent(); });
admin.MapPost("customers/catalog", (CustomerCatalogUpsertRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.UpsertCustomerCatalogAsync(request, ct));
admin.MapPost("plans/catalog", (PlanCatalogUpsertRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.UpsertPlanCatalogAsync(request, ct));
admin.MapPost("grants", (AdministrativeGrantRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.GrantAdministrativeAsync(request, ct));
admin.MapGet("grants/{id:long}", async (long id, ZenteVanAdministrationService service, CancellationToken ct) =>
    await service.GetLicenseAdministrationAsync(id, ct) is { } detail ? Results.Ok(detail) : Results.NotFound());
// The id in the route overrides any GrantId in the body.
admin.MapPut("grants/{id:long}", async (long id, SaveLicenseRequest request, ZenteVanAdministrationService service, CancellationToken ct) => { await service.SaveLicenseAsync(request with { GrantId = id }, ct); return Results.NoContent(); });
admin.MapDelete("grants/{id:long}", async (long id, string? reason, string? actor, ZenteVanAdministrationService service, CancellationToken ct) => { await service.RevokeGrantAsync(id, reason!, actor!, ct); return Results.NoContent(); });
admin.MapPost("assignments", (AssignmentRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.AssignAsync(request, ct));
admin.MapGet("products", (ZenteVanAdministrationService service, CancellationToken ct) => service.ListProductsAsync(ct));
admin.MapPost("products", (SaveProductRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.SaveProductAsync(request, ct));
admin.MapGet("products/{id:long}/entitlements", (long id, ZenteVanAdministrationService service, CancellationToken ct) => service.ListDefinitionsAsync(id, ct));
admin.MapPost("products/{id:long}/entitlements", (long id, SaveEntitlementDefinitionRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.SaveEntitlementDefinitionAsync(request with { ProductId = id }, ct));
admin.MapGet("products/{id:long}/administration", async (long id, ZenteVanAdministrationService service, CancellationToken ct) =>
    await service.GetProductAdministrationAsync(id, ct) is { } detail ? Results.Ok(detail) : Results.NotFound());
admin.MapPost("products/{id:long}/plans", (long id, SavePlanRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.SavePlanAsync(request with { ProductId = id }, ct));
admin.MapGet("customers/{key}", async (string key, ZenteVanAdministrationService service, CancellationToken ct) =>
    await service.GetCustomerSummaryAsync(key, ct) is { } summary ? Results.Ok(summary) : Results.NotFound());
admin.MapGet("customers", (string? search, int? page, int? pageSize, bool? includeInactive, ZenteVanAdministrationService service, CancellationToken ct) =>
    service.SearchCustomersAsync(new CustomerSearchRequest(search, page ?? 1, pageSize ?? 50, includeInactive ?? true), ct));
admin.MapGet("customers/by-id/{id:long}", async (long id, ZenteVanAdministrationService service, CancellationToken ct) =>
    await service.GetCustomerDetailAsync(id, ct) is { } detail ? Results.Ok(detail) : Results.NotFound());
admin.MapPost("customers", (SaveCustomerRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.SaveCustomerAsync(request, ct));
admin.MapPost("customers/{id:long}/members", (long id, SaveCustomerMemberRequest request, ZenteVanAdministrationService service, CancellationToken ct) => service.SaveCustomerMemberAsync(request with { CustomerId = id }, ct));
admin.MapPost("customers/status", async (SetCustomerStatusRequest request, ZenteVanAdministrationService service, CancellationToken ct) => { await service.SetCustomerStatusAsync(request, ct); return Results.NoContent(); });
admin.MapPost("devices/release", async (ReleaseDeviceRequest request, ZenteVanAdministrationService service, CancellationToken ct) => { await service.ReleaseDeviceAsync(request, ct); return Results.NoContent(); });
admin.MapGet("plans", (bool? publicOnly, ZenteVanAdministrationService service, CancellationToken ct) => service.ListProductPlansAsync(publicOnly ?? false, ct));
admin.MapGet("dashboard", (ZenteVanAdministrationService service, CancellationToken ct) => service.GetDashboardAsync(ct));

// Customer self-service: a bearer session, and only customers the signed-in person belongs to.
var customer = api.MapGroup("customer");
customer.MapGet("customers/{id:long}", async (long id, HttpContext http, AdministrationIdentityService identity, ZenteVanAdministrationService service, CancellationToken ct) =>
{
    // A missing or invalid bearer session gives 401 before any customer data is read.
    if (await SessionAsync(http, identity, ct) is not { } user) return Results.Unauthorized();
    // OwnCustomerAsync gives null both for an unknown id and for a customer the user does not
    // belong to, so both cases return 404.
    return await OwnCustomerAsync(user, id, service, ct) is { } detail ? Results.Ok(detail) : Results.NotFound();
});
customer.MapGet("plans", async (HttpContext http, AdministrationIdentityService identity, ZenteVanAdministrationService service, CancellationToken ct) =>
    await SessionAsync(http, identity, ct) is null ? Results.Unauthorized() : Results.Ok(await service.ListProductPlansAsync(true, ct)));
customer.MapPost("devices/release", async (ReleaseDeviceRequest request, HttpContext http, AdministrationIdentityService identity, ZenteVanAdministrationService service, CancellationToken ct) =>
{
    if (await SessionAsync(http, identity, ct) is not { } user) return Results.Unauthorized();
    var owned = false;
    // Every membership is checked, and ownership holds if any of the user's customers lists the
    // device.
    foreach (var membership in user.Memberships)
    {
        var summary = await service.GetCustomerSummaryAsync(membership.CustomerKey, ct);
        // The "== true" turns a null detail into false, so a membership whose customer has
        // vanished does not count.
        owned |= summary is not null && (await service.GetCustomerDetailAsync(summary.Customer.Id, ct))?.Devices.Any(device => device.DeviceId == request.DeviceId) == true;
    }
    // A device outside the user's customers gives 404. The release is then recorded under the
    // signed-in user's name.
    if (!owned) return Results.NotFound();
    await service.ReleaseDeviceAsync(request with { Actor = user.UserName }, ct);
    return Results.NoContent();
});
customer.MapPost("subscriptions/cancel", async (CustomerCancellationRequest request, HttpContext http, AdministrationIdentityService identity, ZenteVanAdministrationService service, IZenteVanRepository repository, CancellationToken ct) =>
{
    if (await SessionAsync(http, identity, ct) is not { } user) return Results.Unauthorized();
    if (await OwnCustomerAsync(user, request.CustomerId, service, ct) is null) return Results.NotFound();
    // The cancellation is stored directly through the repository, with the signed-in user's name
    // attached.
    await repository.ScheduleSubscriptionCancellationAsync(request, user.UserName, ct);
    return Results.NoContent();
});
customer.MapPost("plans/checkout", async (PlanCheckoutRequest request, HttpContext http, AdministrationIdentityService identity, ZenteVanAdministrationService service, CommerceCheckoutService checkout, CancellationToken ct) =>
{
    if (await SessionAsync(http, identity, ct) is not { } user) return Results.Unauthorized();
    if (await OwnCustomerAsync(user, request.CustomerId, service, ct) is not { } detail) return Results.NotFound();
    // The caller is treated as owner only when their membership is active and has the Owner role.
    // The flag is passed on to the checkout service.
    var isOwner = detail.Members.Any(member => member.UserId == user.UserId && member.IsActive && member.Role == CustomerMemberRole.Owner);
    return Results.Ok(await checkout.BeginAsync(request.CustomerId, request.PlanId, isOwner, user.UserName, ct));
});

// The payment provider's notification; the gateway checks its signature against the raw body.
api.MapPost("billing/notifications", async (HttpRequest request, CommerceCheckoutService checkout, CancellationToken ct) =>
{
    // The body is read as raw UTF-8 text and passed on unparsed together with the signature
    // header.
    using var reader = new StreamReader(request.Body, Encoding.UTF8);
    await checkout.ProcessNotificationAsync(await reader.ReadToEndAsync(ct), request.Headers["X-Payment-Signature"].ToString(), ct);
    return Results.NoContent();
});

app.Run();

// Returns null when there is no Authorization header or the header does not start with "Bearer ".
// The prefix match ignores case.
static async Task<AuthenticatedIdentity?> SessionAsync(HttpContext http, AdministrationIdentityService identity, CancellationToken ct)
{
    var header = http.Request.Headers.Authorization.ToString();
    // The first 7 characters are "Bearer " and are removed, then the token is trimmed, so "bearer
    // abc " yields "abc".
    return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? await identity.AuthenticateSessionAsync(header[7..].Trim(), ct) : null;
}

static async Task<CustomerAdministrationDetail?> OwnCustomerAsync(AuthenticatedIdentity user, long customerId, ZenteVanAdministrationService service, CancellationToken ct)
{
    var detail = await service.GetCustomerDetailAsync(customerId, ct);
    // Membership is matched on the customer's external key, ignoring case, and the detail is
    // returned only when some membership matches.
    return detail is not null && user.Memberships.Any(membership => string.Equals(membership.CustomerKey, detail.Customer.ExternalKey, StringComparison.OrdinalIgnoreCase)) ? detail : null;
}

public partial class Program;
