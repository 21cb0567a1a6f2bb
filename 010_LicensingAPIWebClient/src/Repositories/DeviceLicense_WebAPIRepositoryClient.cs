/*
 * Implements the device licence repository contract over the shared LicensingAdminApiClient. Each
 * call is mapped to a route under "device-licenses" and passed, with its body and result types, to
 * the client's generic GetAsync or PostAsync, or to DeleteAsync. Commands and queries that carry
 * more than an id go in a POST body instead of the path.
 */
using LicensingAPI_Logic.DeviceLicense_Logic.Commands;
using LicensingAPI_Logic.DeviceLicense_Logic.Queries;
using LicensingAPI_Logic.Entities;
using LicensingAPI_Logic.Interfaces;
using RhoLogic.Interfaces;
using System.Net.Http.Json;

namespace LicensingAPI_WebClient.Repositories;

public sealed class DeviceLicense_WebAPIRepositoryClient : IDeviceLicense_Repository
{
    private readonly LicensingAdminApiClient _api;
    private const string Route = "device-licenses";

    public DeviceLicense_WebAPIRepositoryClient(LicensingAdminApiClient api)
    {
        _api = api;
    }

    public DeviceLicense GetEmptyEntity() => new();

    public Task<IEnumerable<DeviceLicense>> GetAll() =>
        _api.GetAsync<IEnumerable<DeviceLicense>>(Route);

    public Task<DeviceLicense> GetById(int id) =>
        _api.GetAsync<DeviceLicense>($"{Route}/{id}");

    public Task<IEnumerable<DeviceLicense>> GetAllForLookup() =>
        _api.GetAsync<IEnumerable<DeviceLicense>>("device-licenses/lookup");

    /// <summary>
    /// Returns DTOs rather than entities; for licenseId 7 the route is
    /// "device-licenses/by-license/7".
    /// </summary>
    public Task<IEnumerable<DeviceLicenseDto>> GetAllByLicenseId(int licenseId)
    => _api.GetAsync<IEnumerable<DeviceLicenseDto>>($"{Route}/by-license/{licenseId}");

    /// <summary>
    /// Both ids go into the path, so licence 7 and device 3 give
    /// "device-licenses/by-license/7/device/3".
    /// </summary>
    public Task<DeviceLicense> GetByLicenseIdDeviceId(int licenseId, int deviceId) =>
        _api.GetAsync<DeviceLicense>($"{Route}/by-license/{licenseId}/device/{deviceId}");

    public Task<int> Save(DeviceLicense value) =>
        _api.PostAsync<DeviceLicense, int>(Route, value);

    public Task<int> UpdateLicenseString(UpdateLicenseStringCommand request) =>
        _api.PostAsync<UpdateLicenseStringCommand, int>("device-licenses/license-string", request);

    /// <summary>
    /// Sent as a POST so the query object travels in the body, and the answer is typed as a bool.
    /// </summary>
    public Task<bool> LicenseStringIsValid(LicenseStringIsValidQuery request) =>
        _api.PostAsync<LicenseStringIsValidQuery, bool>("device-licenses/license-string/validate", request);

    public Task<EltaVik.ValidForSaveResult> ValidForDelete(int id) =>
        _api.GetAsync<EltaVik.ValidForSaveResult>($"{Route}/{id}/valid-for-delete");

    public Task DeleteById(int id) =>
        _api.DeleteAsync($"{Route}/{id}");
}
