using LicensingAPI_Logic.Interfaces;
using MediatR;

namespace LicensingAPI_Logic.DeviceLicense_Logic.Queries;

/// <summary>
/// Asks whether a licence string is the one stored on a device licence.
/// </summary>
public class LicenseStringIsValidQuery() : IRequest<bool>
{
    public int DeviceLicenseId { get; set; }
    public string LicenseString { get; set; } = "";

    public class LicenseStringIsValidQueryHandler(IDeviceLicense_Repository repository) : IRequestHandler<LicenseStringIsValidQuery, bool>
    {
        public Task<bool> Handle(LicenseStringIsValidQuery request, CancellationToken cancellationToken)
        {
            return repository.LicenseStringIsValid(request);
        }
    }
}
