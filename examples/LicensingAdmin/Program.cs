// Licensing administration against a licensing API (by default the stand-in in stubs/LicensingApi):
// wires 013/014's handlers to 010's repositories as LicensingAPI_WebClient's DI helpers do, sends
// a check-in, a licence fetch and the administration reads, reaches 013's release-access rules (a
// publish request, an access token, a deployment manifest) and prints what comes back.
// Usage: dotnet run --project examples/LicensingAdmin [-- <api base url> <api key>]
using System.Text;
using LicenseCheckHelper;
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic;
using Licensing_Logic.ApplicationGuides;
using Licensing_Logic.Configuration;
using Licensing_Logic.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Commands;
using Licensing_Logic.ReleaseAccess.Queries;
using LicensingAPI_Logic;
using LicensingAPI_Logic.Administration_Logic.Commands;
using LicensingAPI_Logic.Administration_Logic.Queries;
using LicensingAPI_WebClient;
using MediatR;
using Microsoft.Extensions.DependencyInjection;

string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5180";
string key = args.Length > 1 ? args[1] : "example-key";
// Every licence, release and guide request below uses this one application id.
const int applicationId = 1004;

var services = new ServiceCollection();
services.AddLogging();
services.Add_LicensingAPI_WebClient_ForClients(url, 1, key);
services.Add_LicensingAPI_WebClient_AdminRepositoryImplementation(url, key);
services.AddLicensingLogic(false);
services.Add_Licensing_Logic();
// This service is resolved from the scope further down.
services.AddScoped<LicensingRuntimeSettingsService>();
using var provider = services.BuildServiceProvider();
// Scoped services are resolved from this scope, which lives until the program ends.
using var scope = provider.CreateScope();
var mediator = scope.ServiceProvider.GetRequiredService<IMediator>();
string uid = LicenseHandler.GenerateUID("Developer Applications");

Console.WriteLine($"Licensing API: {url}  device UID: {uid}");
await Show("check-in", async () => (await mediator.Send(new RegisterVisitCommand(uid, "127.0.0.1", "example-licence-string"))).Result);
await Show("licence fetch", async () => (await mediator.Send(new GetLicenseQuery(applicationId, "user", "password", uid, "127.0.0.1"))).FinalValidation);
await Show("application list", async () => (await mediator.Send(new LicensingAPI_Logic.Application_Logic.Queries.GetAllQuery())).Count());
await Show("release matrix", async () => (await mediator.Send(new GetApplicationReleaseMatrixQuery(applicationId))).Releases.Count);
await Show("product guide", async () => await scope.ServiceProvider.GetRequiredService<ApplicationGuideService>().GetMetadataAsync(applicationId));
await Show("runtime settings", async () => await scope.ServiceProvider.GetRequiredService<LicensingRuntimeSettingsService>().LoadRequiredAsync());

var publish = new ApplicationReleasePublishRequest
{
    ApplicationId = applicationId, UploadToken = "staged-1", Version = "1.2.0", Label = "Setup", AdministratorActor = "admin",
    AccessKind = ApplicationReleaseAccessKind.ClickOnceInstall, Platform = ApplicationReleasePlatform.X64,
};
await Show("release publish", async () => (await mediator.Send(new QueueApplicationReleasePublishJobCommand(publish))).PublishJobId);
// The same request object is sent again with a whitespace label. Show prints an ArgumentException
// or an HTTP refusal instead of stopping.
publish.Label = " ";
await Show("release publish without a label", async () => (await mediator.Send(new QueueApplicationReleasePublishJobCommand(publish))).PublishJobId);
// Tokens are created and checked with the API key, so a token made with any other key should not
// validate.
var tokens = new PrivateClickOnceAccessTokenService(key);
string token = tokens.CreateToken(applicationId, ApplicationReleasePlatform.X64);
await Show("access token", async () => tokens.TryValidateToken(token, out int id, out var platform) ? $"{token} valid for application {id} ({platform})" : "not valid");
await Show("token of another key", async () => tokens.TryValidateToken(new PrivateClickOnceAccessTokenService("another-key").CreateToken(applicationId, ApplicationReleasePlatform.X64), out _, out _) ? "valid" : "not valid");
const string manifest = """<?xml version="1.0" encoding="utf-8"?><asmv1:assembly xmlns="urn:schemas-microsoft-com:asm.v2" xmlns:asmv1="urn:schemas-microsoft-com:asm.v1"><deployment install="true"><deploymentProvider codebase="https://downloads.invalid/app.application" /></deployment></asmv1:assembly>""";
// The new provider URL is the base URL without a trailing slash plus
// /private/{token}/app.application. A leading byte-order mark is trimmed before printing.
await Show("deployment manifest", async () => Encoding.UTF8.GetString(await new PrivateClickOnceManifestService().RewriteDeploymentProviderAsync(
    new MemoryStream(Encoding.UTF8.GetBytes(manifest)), new Uri($"{url.TrimEnd('/')}/private/{token}/app.application"), default)).TrimStart('\uFEFF'));

// A null result prints as "(none)". Only HTTP and argument exceptions are caught; any other
// exception ends the program. StatusCode is null when no response arrived.
static async Task Show(string job, Func<Task<object>> call)
{
    try
    {
        Console.WriteLine($"{job}: {await call() ?? "(none)"}");
    }
    catch (HttpRequestException ex)
    {
        Console.WriteLine($"{job}: refused, HTTP {(int?)ex.StatusCode}: {ex.Message}");
    }
    catch (ArgumentException ex)
    {
        Console.WriteLine($"{job}: refused: {ex.Message}");
    }
}
