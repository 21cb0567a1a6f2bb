using EltaVik;
using LicensingAPI_Logic.Entities;
using RhoLogic.Interfaces;

namespace LicensingAPI_Logic.Interfaces
{
    /// <summary>
    /// Application storage; an application is checked before it is saved.
    /// </summary>
    public interface IApplication_Repository : ICommonRepository<Application>
    {
        Task<ValidForSaveResult> ValidForSave(Application value);
    }
}
