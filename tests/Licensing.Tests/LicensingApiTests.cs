/*
 * Starts LicensingApiStandIn in process and sends requests to it through mediators wired as the
 * client and administration sides wire them. Every request that carries a key must end in an
 * HttpRequestException with status 401. A client mediator with an empty key must fail with its own
 * InvalidOperationException instead. The fixture is shared by all tests of the class and is
 * disposed after them.
 */
using System.Net;
using Licensing_Logic;
using Licensing_Logic.ApplicationGuides;
using Licensing_Logic.Configuration;
using Licensing_Logic.ReleaseAccess.Queries;
using LicensingAPI_Logic;
using LicensingAPI_Logic.Administration_Logic.Commands;
using LicensingAPI_Logic.Administration_Logic.Queries;
using LicensingAPI_WebClient;
using MediatR;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Licensing.Tests;

/// <summary>Starts the licensing API stand-in (stubs/LicensingApi) on a free loopback port.</summary>
public sealed class StandInFixture : IAsyncLifetime
{
    private WebApplication _app;
    public string Url { get; private set; }

    public async Task InitializeAsync()
    {
        // With Port=0 the operating system picks a free port, so the real address is only known
        // after StartAsync.
        _app = LicensingApi.LicensingApiStandIn.Build(["--Port=0"]);
        await _app.StartAsync();
        // The first bound address becomes the base URL that every mediator and web client below is
        // pointed at.
        Url = _app.Urls.First();
    }

    public async Task DisposeAsync() => await _app.DisposeAsync();
}

/// <summary>Client and administration calls through the mediator reach the stand-in and are refused.</summary>
public class LicensingApiTests(StandInFixture standIn) : IClassFixture<StandInFixture>
{
    private const string Key = "test-key";

    private static async Task AssertRefused(Func<Task> call)
    {
        // The desktop check branches on this: an HTTP answer with 401 is "key rejected", and
        // RegisterVisit keeps the licence file for any exception.
        var ex = await Assert.ThrowsAsync<HttpRequestException>(call);
        Assert.Equal(HttpStatusCode.Unauthorized, ex.StatusCode);
    }

    [Fact]
    public async Task CheckInAndLicenceFetchAreRefused()
    {
        IMediator mediator = CommonMethods.Get_WebAPI_Mediator(standIn.Url, 1, Key);

        await AssertRefused(() => mediator.Send(new RegisterVisitCommand("uid", "127.0.0.1", "licence")));
        await AssertRefused(() => mediator.Send(new GetLicenseQuery(1004, "user", "password", "uid", "127.0.0.1")));

        // An empty key does not produce a 401 refusal. It fails with InvalidOperationException and
        // a fixed message.
        var noKey = CommonMethods.Get_WebAPI_Mediator(standIn.Url, 1, "");
        var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => noKey.Send(new RegisterVisitCommand("uid", "127.0.0.1", "licence")));
        Assert.Equal("The licensing API key is not configured.", ex.Message);
    }

    [Fact]
    public async Task AdministrationReadsAreRefused()
    {
        // Registers the admin web client repository aimed at the API, then the licensing logic.
        // This lets the mediator, ApplicationGuideService and the settings repository below all
        // resolve to calls that reach it.
        var services = new ServiceCollection();
        services.AddLogging();
        services.Add_LicensingAPI_WebClient_AdminRepositoryImplementation(standIn.Url, Key);
        services.AddLicensingLogic(false);
        services.Add_Licensing_Logic();
        using var provider = services.BuildServiceProvider();
        using var scope = provider.CreateScope();
        var mediator = scope.ServiceProvider.GetRequiredService<IMediator>();

        await AssertRefused(() => mediator.Send(new LicensingAPI_Logic.Application_Logic.Queries.GetAllQuery()));
        await AssertRefused(() => mediator.Send(new GetApplicationReleaseMatrixQuery(1004)));
        // A refusal is not read as "no guide".
        await AssertRefused(() => scope.ServiceProvider.GetRequiredService<ApplicationGuideService>().GetMetadataAsync(1004));
        // The settings service is built by hand over the resolved repository. Its refusal must
        // surface as the 401 exception rather than as missing settings.
        var settings = new LicensingRuntimeSettingsService(scope.ServiceProvider.GetRequiredService<ILicensingSettingsRepository>());
        await AssertRefused(() => settings.LoadRequiredAsync());
    }
}
