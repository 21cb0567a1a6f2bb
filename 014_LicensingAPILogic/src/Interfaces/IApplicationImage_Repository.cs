/*
 * Extends the common ApplicationImage repository with an update keyed by medium id, which
 * ApplicationImage reports as its ApplicationId.
 */
using LicensingAPI_Logic.ApplicationImage_Logic.Commands;
using LicensingAPI_Logic.Entities;
using RhoLogic.Interfaces;

namespace LicensingAPI_Logic.Interfaces
{
    public interface IApplicationImage_Repository : ICommonRepository<ApplicationImage>
    {
        Task<bool> UpdateImageEntityByMediumId(UpdateImageByMediumIdCommand request);
    }
}
