/*
 * Declares the asynchronous administration operations: visit registration, license lookup, device
 * registration and validity checking. RegisterDevice returns the same GetLicenseResponse type as
 * GetLicense.
 */
using LicensingAPI_Logic.Administration_Logic.Commands;
using LicensingAPI_Logic.Administration_Logic.Dto;
using LicensingAPI_Logic.Administration_Logic.Queries;

namespace LicensingAPI_Logic.Interfaces;

public interface IAdministration_Repository
{
    Task<RegisterVisitResponse> RegisterVisit(RegisterVisitCommand request);
    Task<GetLicenseResponse> GetLicense(GetLicenseQuery request);
    Task<GetLicenseResponse> RegisterDevice(RegisterDeviceCommand request);
    Task<LicenseValidationResponse> LicenseIsValid(LicenseIsValidQuery request);
}
