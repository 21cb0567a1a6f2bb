using LicensingAPI_Logic.Interfaces;
using LicensingAPI_WebClient.Repositories;
using Microsoft.Extensions.DependencyInjection;

namespace LicensingAPI_WebClient
{
    public static partial class IServiceCollectionExtension
    {
        /// <summary>
        /// Registers the client API (check-in, licence fetch, device registration, validation) for
        /// desktop applications. The Administration client calls the v2 routes whatever apiVersion
        /// is given.
        /// </summary>
        public static IServiceCollection Add_LicensingAPI_WebClient_ForClients(
            this IServiceCollection services,
            string apiAddress,
            int apiVersion,
            string apiKey)
        {
            services.AddScoped<IAdministration_Repository>(_ => new Administration_WebAPIRepositoryClient(apiAddress, apiKey));
            return services;
        }
    }
}
