/*
 * Implements the client repository contract by turning each call into an HTTP request on the
 * shared LicensingAdminApiClient. Each method builds a route under "clients" and hands the request
 * body or result type to the client's GetAsync, PostAsync or DeleteAsync. The only state kept is
 * that client, so the methods can be called in any order.
 */
using LicensingAPI_Logic.Client_Logic.Commands;
using LicensingAPI_Logic.Client_Logic.Dto;
using LicensingAPI_Logic.Entities;
using LicensingAPI_Logic.Interfaces;
using RhoLogic.Interfaces;
using System.Net.Http.Json;

namespace LicensingAPI_WebClient.Repositories;

public sealed class Client_WebAPIRepositoryClient : IClient_Repository
{
    private readonly LicensingAdminApiClient _api;
    private const string Route = "clients";

    public Client_WebAPIRepositoryClient(LicensingAdminApiClient api)
    {
        _api = api;
    }

    /// <summary>
    /// Builds a blank Client locally without sending any request to the API.
    /// </summary>
    public Client GetEmptyEntity() => new();

    public Task<IEnumerable<Client>> GetAll() =>
        _api.GetAsync<IEnumerable<Client>>(Route);

    public Task<Client> GetById(int id) =>
        _api.GetAsync<Client>($"{Route}/{id}");

    /// <summary>
    /// The lookup route is written out in full, so changing Route does not move it.
    /// </summary>
    public Task<IEnumerable<Client>> GetAllForLookup() =>
        _api.GetAsync<IEnumerable<Client>>("clients/lookup");

    public Task<int> Save(Client value) =>
        _api.PostAsync<Client, int>(Route, value);

    // valid for delete
    public Task<EltaVik.ValidForSaveResult> ValidForDelete(int id) =>
        _api.GetAsync<EltaVik.ValidForSaveResult>($"{Route}/{id}/valid-for-delete");

    // delete
    public Task DeleteById(int id) =>
        _api.DeleteAsync($"{Route}/{id}");


    public Task ChangePassword(ChangePasswordCommand request) =>
        _api.PostAsync("clients/change-password", request);

    /// <summary>
    /// Uri.EscapeDataString keeps the username as one path segment, so "a/b" is sent as "a%2Fb".
    /// </summary>
    public Task<CredentialsToken> GetCredentialTokenForPassword(string username) =>
        _api.GetAsync<CredentialsToken>("clients/credentials/" + Uri.EscapeDataString(username));
    
    public Task<Client> GetByGuid(string guid) =>
        _api.GetAsync<Client>("clients/by-guid/" + Uri.EscapeDataString(guid));

    public Task<int> GetClientIdByGuid(string guid) =>
        _api.GetAsync<int>("clients/id-by-guid/" + Uri.EscapeDataString(guid));
}
