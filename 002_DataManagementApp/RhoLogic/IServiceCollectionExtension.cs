using Microsoft.Extensions.DependencyInjection;

namespace RhoLogic
{
    public static class IServiceCollectionExtension
    {
        /// <summary>
        /// Joins RhoLogic to the container. Its results are plain types that need no registration.
        /// </summary>
        public static IServiceCollection Add_RhoLogic(this IServiceCollection services)
        {
            return services;
        }
    }
}
