using LicensingAPI_Logic.Entities;
using RhoLogic.Interfaces;

namespace LicensingAPI_Logic.Interfaces
{
    /// <summary>
    /// Device storage.
    /// </summary>
    public interface IDevice_Repository : ICommonRepository<Device>
    {
    }
}
