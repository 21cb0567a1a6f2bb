/*
 * Builds a new dependency-injection container with logging, the web client registrations and the
 * licensing logic, then returns the mediator resolved from it.
 */
using LicensingAPI_Logic;

using LicensingAPI_WebClient.Repositories;

using Microsoft.Extensions.DependencyInjection;

namespace LicensingAPI_WebClient
{
    public static class CommonMethods
    {
        private static ServiceProvider _serviceProvider;

        public static MediatR.IMediator Get_WebAPI_Mediator(string apiAddress, int apiVersion, string apiKey)
        {
            ServiceCollection services = [];

            _ = services.AddLogging();
            _ = services.Add_LicensingAPI_WebClient_ForClients(apiAddress, apiVersion, apiKey);

            _ = services.Add_Licensing_Logic();

            // The provider is kept in a static field so the container outlives this method. Each
            // call replaces it with a new one.
            _serviceProvider = services.BuildServiceProvider();

            MediatR.IMediator mediator = _serviceProvider.GetRequiredService<MediatR.IMediator>();

            return mediator;

        }

    }
}
