/*
 * MediatR command that hands a device licence id and a licence string to the repository's
 * UpdateLicenseString; the integer result comes straight from the repository, and this code gives
 * it no meaning.
 */
using LicensingAPI_Logic.Interfaces;
using MediatR;

namespace LicensingAPI_Logic.DeviceLicense_Logic.Commands;

/// <summary>
/// Stores a new licence string on one device licence.
/// </summary>
public class UpdateLicenseStringCommand() : IRequest<int>
{
    public int DeviceLicenseId { get; set; }
    public string LicenseString { get; set; } = "";

    public class UpdateLicenseStringCommandHandler(IDeviceLicense_Repository repository) : IRequestHandler<UpdateLicenseStringCommand, int>
    {
        public Task<int> Handle(UpdateLicenseStringCommand request, CancellationToken cancellationToken)
        {
            return repository.UpdateLicenseString(request);
        }
    }
}
