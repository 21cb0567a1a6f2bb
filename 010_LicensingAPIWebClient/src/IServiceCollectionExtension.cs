using LicensingAPI_Logic.Interfaces;
using LicensingAPI_WebClient.Repositories;
#if NET
using Licensing_Logic.ReleaseAccess.Repositories;
#endif
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;

namespace LicensingAPI_WebClient
{
    /// <summary>
    /// Service registration entry points for the licensing web client; each method adds named HTTP
    /// clients and the repositories that use them.
    /// </summary>
    public static partial class IServiceCollectionExtension
    {
        public static void Add_LicensingAPI_WebClient_Logic_WebAPI(
            this IServiceCollection service)
        {
            // A ReflectionTypeLoadException during assembly scanning is caught and its loader
            // messages are collected, so registration continues without the handlers that failed
            // to load.
            try
            {
                service.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(IServiceCollectionExtension).Assembly));
            }
            catch (ReflectionTypeLoadException ex)
            {
                var sb = new StringBuilder();
                foreach (var e in ex.LoaderExceptions!)
                {
                    sb.AppendLine(e!.Message);
                    // Fusion logs are appended only when a missing file reports one, which keeps
                    // empty sections out of the collected text.
                    if (e is System.IO.FileNotFoundException fnf && !string.IsNullOrEmpty(fnf.FusionLog))
                    {
                        sb.AppendLine("Fusion Log:");
                        sb.AppendLine(fnf.FusionLog);
                    }
                    sb.AppendLine();
                }
                var msg = sb.ToString();
            }
        }

        public static void Add_LicensingAPI_WebClient_AdminRepositoryImplementation(
            this IServiceCollection services,
            string adminApiBaseUrl,
            string apiKey)
        {
            services.AddHttpClient(
                LicensingAdminApiClient.HttpClientName,
                client =>
                {
                    // The admin client has no timeout because package uploads and release
                    // downloads stream through it and may run far longer than the default of one
                    // hundred seconds; cancellation rests on the caller's token.
                    client.Timeout = Timeout.InfiniteTimeSpan;
                });
            // Built by a factory because the base URL and key are plain strings that the container
            // cannot resolve by itself.
            services.AddScoped(serviceProvider => new LicensingAdminApiClient(
                serviceProvider.GetRequiredService<IHttpClientFactory>(),
                adminApiBaseUrl,
                apiKey));
            services.AddScoped<IApplication_Repository, Application_WebAPIRepositoryClient>();
#if NET
            // Release access and guides (013) are modern .NET only.
            services.AddScoped<IApplicationReleaseAccessRepository, ApplicationReleaseAccess_WebAPIRepositoryClient>();
            services.AddScoped<Licensing_Logic.ApplicationGuides.Repositories.IApplicationGuideRepository, ApplicationGuide_WebAPIRepositoryClient>();
            services.AddScoped<Licensing_Logic.Configuration.ILicensingSettingsRepository>(serviceProvider => new LicensingSettings_WebAPIRepositoryClient(
                serviceProvider.GetRequiredService<IHttpClientFactory>().CreateClient(LicensingAdminApiClient.HttpClientName),
                adminApiBaseUrl,
                apiKey));
#endif
        }
#if NET

        public static void Add_LicensingAPI_WebClient_PublicReleaseAccess(
            this IServiceCollection services,
            string publicBaseUrl)
        {
            services.AddHttpClient(
                PublicApplicationReleaseAccess_WebAPIRepositoryClient.HttpClientName,
                client =>
                {
                    // Public lookups are short calls, so a fifteen second limit fails fast rather
                    // than holding a request open.
                    client.Timeout = TimeSpan.FromSeconds(15);
                });
            services.AddScoped<IPublicApplicationReleaseAccessRepository>(serviceProvider =>
                new PublicApplicationReleaseAccess_WebAPIRepositoryClient(
                    serviceProvider.GetRequiredService<IHttpClientFactory>(),
                    publicBaseUrl));
            services.AddHttpClient(
                PublicApplicationGuide_WebAPIRepositoryClient.HttpClientName,
                client =>
                {
                    client.Timeout = TimeSpan.FromSeconds(15);
                });
            services.AddScoped<Licensing_Logic.ApplicationGuides.Repositories.IPublicApplicationGuideRepository>(serviceProvider =>
                new PublicApplicationGuide_WebAPIRepositoryClient(
                    serviceProvider.GetRequiredService<IHttpClientFactory>(),
                    publicBaseUrl));
        }
#endif
    }
}
