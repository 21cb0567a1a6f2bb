using Microsoft.Extensions.DependencyInjection;

namespace LicensingAPI_Logic;

/// <summary>
/// Registers the licensing API handlers; the repositories they forward to are registered by the
/// caller (for example LicensingAPI_WebClient).
/// </summary>
public static class IServiceCollectionExtension
{
    public static IServiceCollection Add_Licensing_Logic(this IServiceCollection services)
    {
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(IServiceCollectionExtension).Assembly));
        return services;
    }
}
