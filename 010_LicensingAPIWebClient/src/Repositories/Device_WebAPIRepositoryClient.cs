/*
 * Implements the device repository contract by mapping each call to a route under "devices" on the
 * shared LicensingAdminApiClient, which carries out the requests. The only state held is that
 * client.
 */
using LicensingAPI_Logic.Entities;
using LicensingAPI_Logic.Interfaces;
using RhoLogic.Interfaces;
using System.Net.Http.Json;

namespace LicensingAPI_WebClient.Repositories;

public sealed class Device_WebAPIRepositoryClient : IDevice_Repository
{
    private readonly LicensingAdminApiClient _api;
    private const string Route = "devices";

    public Device_WebAPIRepositoryClient(LicensingAdminApiClient api)
    {
        _api = api;
    }
    
    public Device GetEmptyEntity() => new();

    public Task<IEnumerable<Device>> GetAll() =>
        _api.GetAsync<IEnumerable<Device>>(Route);

    public Task<Device> GetById(int id) =>
        _api.GetAsync<Device>($"{Route}/{id}");

    /// <summary>
    /// Unlike the other routes, this one is a literal, so it does not follow changes to Route.
    /// </summary>
    public Task<IEnumerable<Device>> GetAllForLookup() =>
        _api.GetAsync<IEnumerable<Device>>("devices/lookup");

    public Task<int> Save(Device value) =>
        _api.PostAsync<Device, int>(Route, value);

    /// <summary>
    /// Asks the server whether the device can be deleted; id 4 gives "devices/4/valid-for-delete".
    /// </summary>
    public Task<EltaVik.ValidForSaveResult> ValidForDelete(int id) =>
        _api.GetAsync<EltaVik.ValidForSaveResult>($"{Route}/{id}/valid-for-delete");

    public Task DeleteById(int id) =>
        _api.DeleteAsync($"{Route}/{id}");
}
