/*
 * Implements the application repository by turning each call into an HTTP request under the
 * "applications" route through the admin API client. Reads use GET, Save posts the whole entity
 * and returns the integer the service sends back, and delete validation is its own GET.
 * GetEmptyEntity and ValidForSave answer locally without a request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LicensingAPI_Logic.Entities;
using LicensingAPI_Logic.Interfaces;
using EltaVik;
using RhoLogic.Interfaces;

namespace LicensingAPI_WebClient.Repositories
{
    public sealed class Application_WebAPIRepositoryClient : IApplication_Repository
    {
        private LicensingAdminApiClient _api;
        private const string Route = "applications";

        public Application_WebAPIRepositoryClient(LicensingAdminApiClient api) => _api = api;

        public Application GetEmptyEntity() => new Application();

        public Task<IEnumerable<Application>> GetAll()
            => _api.GetAsync<IEnumerable<Application>>(Route);

        public Task<Application> GetById(int id)
            => _api.GetAsync<Application>($"{Route}/{id}");

        /// <summary>
        /// The path is a literal rather than Route, so changing Route does not move the lookup
        /// endpoint.
        /// </summary>
        public Task<IEnumerable<Application>> GetAllForLookup()
            => _api.GetAsync<IEnumerable<Application>>("applications/lookup");

        public Task<int> Save(Application value)
            => _api.PostAsync<Application, int>(Route, value);

        /// <summary>
        /// For id 5 this requests "applications/5/valid-for-delete".
        /// </summary>
        public Task<ValidForSaveResult> ValidForDelete(int id)
            => _api.GetAsync<ValidForSaveResult>($"{Route}/{id}/valid-for-delete");

        /// <summary>
        /// The service checks an application when it is posted, so nothing is refused here.
        /// </summary>
        public Task<ValidForSaveResult> ValidForSave(Application value)
            => Task.FromResult(new ValidForSaveResult(true));

        public Task DeleteById(int id)
            => _api.DeleteAsync($"{Route}/{id}");
    }
}
