/*
 * Adds to the common repository a listing of every license that belongs to one client id.
 */
using LicensingAPI_Logic.Entities;
using RhoLogic.Interfaces;

namespace LicensingAPI_Logic.Interfaces
{
    public interface ILicense_Repository : ICommonRepository<License>
    {
        Task<IEnumerable<License>> GetAllByClientId(int clientId);
    }
}
