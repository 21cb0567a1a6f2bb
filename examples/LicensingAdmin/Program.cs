// Licensing administration against a licensing API (by default the stand-in in stubs/LicensingApi):
// wires 013/014's handlers to 010's repositories as LicensingAPI_WebClient's DI helpers do, sends
// a check-in, a licence fetch and the administration reads, and prints what comes back.
// Usage: dotnet run --project examples/LicensingAdmin [-- <api base url> <api key>]
using LicenseCheckHelper;
using Licensing_Logic;
using Licensing_Logic.ApplicationGuides;
using Licensing_Logic.Configuration;
using Licensing_Logic.ReleaseAccess.Queries;
using LicensingAPI_Logic;
using LicensingAPI_Logic.Administration_Logic.Commands;
using LicensingAPI_Logic.Administration_Logic.Queries;
using LicensingAPI_WebClient;
using LicensingAPI_WebClient.Repositories;
using MediatR;
using Microsoft.Extensions.DependencyInjection;

string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5180";
string key = args.Length > 1 ? args[1] : "example-key";
const int applicationId = 1004;

var services = new ServiceCollection();
services.AddLogging();
services.Add_LicensingAPI_WebClient_ForClients(url, 1, key);
services.Add_LicensingAPI_WebClient_AdminRepositoryImplementation(url, key);
services.AddLicensingLogic(false);
services.Add_Licensing_Logic();
services.AddScoped<ILicensingSettingsRepository>(_ => new LicensingSettings_WebAPIRepositoryClient(new HttpClient(), url, key));
services.AddScoped<LicensingRuntimeSettingsService>();
using var provider = services.BuildServiceProvider();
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
}
