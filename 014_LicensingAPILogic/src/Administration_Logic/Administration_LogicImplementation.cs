/*
 * Passes each administration request straight to the repository and returns its result unchanged,
 * with no checks or transformation here. The MediatR handlers in the command and query files call
 * these static methods, so a rule added here applies to whichever handler uses that method.
 */
using LicensingAPI_Logic.Administration_Logic.Commands;
using LicensingAPI_Logic.Administration_Logic.Dto;
using LicensingAPI_Logic.Administration_Logic.Queries;
using LicensingAPI_Logic.Interfaces;

namespace LicensingAPI_Logic.Administration_Logic;

public static class Administration_LogicImplementation
{
    #region COMMANDS

    internal static async Task<GetLicenseResponse> GetLicense(IAdministration_Repository administrationRepository, GetLicenseQuery request)
    {
        return await administrationRepository.GetLicense(request);
    }

    internal static async Task<GetLicenseResponse> RegisterDevice(IAdministration_Repository administrationRepository, RegisterDeviceCommand request)
    {
        return await administrationRepository.RegisterDevice(request);
    }

    internal static async Task<RegisterVisitResponse> RegisterVisit(IAdministration_Repository administrationRepository, RegisterVisitCommand request)
    {
        return await administrationRepository.RegisterVisit(request);
    }

    #endregion

    #region QUERIES

    /// <summary>
    /// Returns only the client and license checks, without the device fields that
    /// GetLicenseResponse adds.
    /// </summary>
    internal static async Task<LicenseValidationResponse> LicenseIsValid(IAdministration_Repository administrationRepository, LicenseIsValidQuery request)
    {
        return await administrationRepository.LicenseIsValid(request);
    }

    #endregion
}
