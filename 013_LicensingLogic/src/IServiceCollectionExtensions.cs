using Licensing_Logic.ApplicationGuides;
using Licensing_Logic.ReleaseAccess;
using Microsoft.Extensions.DependencyInjection;

namespace Licensing_Logic;

/// <summary>
/// Provides dependency-injection registration helpers for licensing application logic.
/// </summary>
public static class IServiceCollectionExtensions
{
    /// <summary>
    /// Registers licensing application logic and all MediatR handlers in the current assembly.
    /// </summary>
    /// <param name="services">The service collection where registrations are added.</param>
    /// <param name="allowPackageOverride">A value indicating whether administrator uploads may explicitly replace published package assets.</param>
    /// <returns>The same service collection, allowing fluent consecutive configuration calls.</returns>
    public static IServiceCollection AddLicensingLogic(this IServiceCollection services, bool allowPackageOverride)
    {
        // Scoped lifetime gives each request scope its own guide service instance.
        services.AddScoped<ApplicationGuideService>();
        // The policy is built once from the startup flag, so changing override permission needs a
        // restart.
        services.AddSingleton(new ApplicationReleaseAccessPolicy(allowPackageOverride));

        // Scanning this assembly picks up every MediatR handler defined beside this class without
        // listing them.
        services.AddMediatR(configuration => configuration.RegisterServicesFromAssembly(typeof(IServiceCollectionExtensions).Assembly));

        return services;
    }
}
