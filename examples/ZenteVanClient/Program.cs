// Example: drives the ZenteVan service through RhoEntitlementHttpClient.
// Usage: ZenteVanClient <service address> <entitlement key> <admin key> <admin user> <admin password>
using System.Text.Json;
using ZenteVan.Domain.Administration;
using ZenteVan.Domain.Billing;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;
using ZenteVan.WebClient;

// If any of the five arguments is missing, the usage text is printed and the program ends with
// code 2; arguments past the fifth are ignored.
if (args.Length < 5)
{
    Console.Error.WriteLine("Usage: ZenteVanClient <service address> <entitlement key> <admin key> <admin user> <admin password>");
    return 2;
}

// args[0] becomes the base address, args[1] the ApiKey and args[2] the AdminApiKey; args[3] and
// args[4] are used later for the administrator sign-in.
var client = new RhoEntitlementHttpClient(new HttpClient(), new ZenteVanClientOptions { BaseAddress = new Uri(args[0]), ApiKey = args[1], AdminApiKey = args[2] });
var json = new JsonSerializerOptions { WriteIndented = false };
void Print(string step, object? answer) => Console.WriteLine($"{step}: {JsonSerializer.Serialize(answer, json)}");

// A UTC time stamp such as 140509 for 14:05:09 that makes the product code, the customer email and
// the idempotency keys differ between runs; two runs in the same second reuse them.
var run = DateTime.UtcNow.ToString("HHmmss");
Print("readiness", await client.GetReadinessAsync());
var administrator = await client.SignInAdministratorAsync(new AdministrationSignInRequest(args[3], args[4], IdentityClientKind.WebAdministration));
Print("administrator sign-in", administrator);
// The failed sign-in has already been printed as null, and every later request passes
// administrator.UserName, so the run stops here with code 1.
if (administrator is null) return 1;

var productCode = "EXAMPLE-" + run;
var productId = await client.SaveProductAsync(new SaveProductRequest(null, productCode, "Example product " + run, null, RhoProductKind.Desktop, null, true, administrator.UserName));
Print("product", productId);
var definitionId = await client.SaveEntitlementDefinitionAsync(new SaveEntitlementDefinitionRequest(null, productId, "exports", "Exports per month", null, EntitlementValueType.Number,
    EntitlementPolicyType.UsageQuota, EntitlementMergeStrategy.AdditiveNumeric, EntitlementScopeType.Organization, false, false, true, administrator.UserName));
Print("entitlement definition", definitionId);
// One grant line, reused by the plan and by the administrative grant: a usage quota of 100 exports
// per calendar month, merged with AdditiveNumeric, with use past it denied.
var exports = new GrantEntitlementRequest("exports", EntitlementPolicyType.UsageQuota, 100, false, true, EntitlementMergeStrategy.AdditiveNumeric, EntitlementOverageBehavior.Deny, EntitlementWindowType.CalendarMonth);
var planId = await client.SavePlanAsync(new SavePlanRequest(null, productId, "STANDARD", "Standard", null, BillingTermType.Recurring, BillingInterval.Monthly, null, null, null, 7,
    "USD", 1900, true, true, 1, "", "", [exports], administrator.UserName));
Print("plan", planId);

var email = $"example.{run}@example.test";
Print("register customer", await client.RegisterCustomerAsync(new CustomerRegistrationRequest(email, "Example Customer", "Example Ltd " + run, "example-password-1")));
// Single throws unless the search finds exactly one customer, which the email unique to this run
// makes likely.
var customer = (await client.SearchCustomersAsync(new CustomerSearchRequest(email))).Items.Single();
Print("customer", customer);

var grantId = await client.GrantAdministrativeAsync(new AdministrativeGrantRequest(customer.ExternalKey, customer.Name, productCode, "Example product " + run, EntitlementScopeType.Customer,
    "", "", "Example grant", DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddDays(30), false, [exports], administrator.UserName));
Print("grant", grantId);
// Asks for 3 exports; the same request, with its idempotency key, serves both the evaluation and
// the reservation.
var check = new EntitlementCheckRequest(customer.ExternalKey, productCode, "exports", 3, IdempotencyKey: "example-" + run);
Print("evaluate", await client.EvaluateAsync(check));
var reservation = await client.ReserveAsync(check);
Print("reserve", reservation);
await client.CommitAsync(new EntitlementCommitRequest(reservation.ReservationKey, 3, "example-commit-" + run));
Print("commit", "done");
// with gives a copy of check that has no idempotency key and leaves check unchanged; it shows the
// quota after the 3 committed exports.
Print("evaluate after commit", await client.EvaluateAsync(check with { IdempotencyKey = null }));
return 0;
