/*
 * Adds device-license queries: listing a license's links as DeviceLicenseDto rows that carry
 * device columns, finding the link for one license and device pair, and updating or checking the
 * license string.
 */
using LicensingAPI_Logic.DeviceLicense_Logic.Commands;
using LicensingAPI_Logic.DeviceLicense_Logic.Queries;
using LicensingAPI_Logic.Entities;
using RhoLogic.Interfaces;

namespace LicensingAPI_Logic.Interfaces
{
    public interface IDeviceLicense_Repository : ICommonRepository<DeviceLicense>
    {
        Task<IEnumerable<DeviceLicenseDto>> GetAllByLicenseId(int licenseId);
        Task<DeviceLicense> GetByLicenseIdDeviceId(int licenseId, int deviceId);
        Task<int> UpdateLicenseString(UpdateLicenseStringCommand request);
        Task<bool> LicenseStringIsValid(LicenseStringIsValidQuery request);
    }
}
