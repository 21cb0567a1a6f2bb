/*
 * Adds to the common repository a lookup of the default person title id.
 */
using LicensingAPI_Logic.Entities;
using RhoLogic.Interfaces;

namespace LicensingAPI_Logic.Interfaces
{
    public interface IPersonTitle_Repository : ICommonRepository<PersonTitle>
    {
        Task<int> GetDefaultId();
    }
}
