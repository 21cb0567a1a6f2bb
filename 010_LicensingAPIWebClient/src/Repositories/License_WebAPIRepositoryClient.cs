/*
 * Implements the licence repository contract over the shared LicensingAdminApiClient. Each method
 * builds a route under "licenses" and forwards it, with any body, to the client's GET, POST or
 * DELETE helper. Besides the usual create, read and delete calls, it can list the licences that
 * belong to one client.
 */
using LicensingAPI_Logic.Entities;
using LicensingAPI_Logic.Interfaces;
using RhoLogic.Interfaces;
using System.Net.Http.Json;

namespace LicensingAPI_WebClient.Repositories;

public sealed class License_WebAPIRepositoryClient : ILicense_Repository
{
    private readonly LicensingAdminApiClient _api;
    private const string Route = "licenses";

    public License_WebAPIRepositoryClient(LicensingAdminApiClient api)
    {
        _api = api;
    }
    
    public License GetEmptyEntity() => new();

    public Task<IEnumerable<License>> GetAll() =>
        _api.GetAsync<IEnumerable<License>>(Route);

    public Task<License> GetById(int id) =>
        _api.GetAsync<License>($"{Route}/{id}");

    public Task<IEnumerable<License>> GetAllForLookup() =>
        _api.GetAsync<IEnumerable<License>>("licenses/lookup");
    
    /// <summary>
    /// The filtering by client is done on the server; clientId 12 requests "licenses/by-client/12".
    /// </summary>
    public Task<IEnumerable<License>> GetAllByClientId(int clientId) =>
        _api.GetAsync<IEnumerable<License>>($"{Route}/by-client/{clientId}");

    /// <summary>
    /// Posts the whole entity to the collection route and returns the int that the API sends back.
    /// </summary>
    public Task<int> Save(License value) =>
        _api.PostAsync<License, int>(Route, value);

    // valid for delete
    public Task<EltaVik.ValidForSaveResult> ValidForDelete(int id) =>
        _api.GetAsync<EltaVik.ValidForSaveResult>($"{Route}/{id}/valid-for-delete");

    // delete
    public Task DeleteById(int id) =>
        _api.DeleteAsync($"{Route}/{id}");
}
