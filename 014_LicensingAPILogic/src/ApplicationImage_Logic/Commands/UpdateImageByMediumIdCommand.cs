using LicensingAPI_Logic.Entities;
using LicensingAPI_Logic.Interfaces;
using MediatR;

namespace LicensingAPI_Logic.ApplicationImage_Logic.Commands;

/// <summary>
/// Replaces the image of the application the image names (its medium id).
/// </summary>
public class UpdateImageByMediumIdCommand(ApplicationImage _obj) : IRequest<bool>
{
    public ApplicationImage Obj { get; set; } = _obj;

    public class UpdateImageByMediumIdCommandHandler(IApplicationImage_Repository repository) : IRequestHandler<UpdateImageByMediumIdCommand, bool>
    {
        public Task<bool> Handle(UpdateImageByMediumIdCommand request, CancellationToken cancellationToken)
        {
            return repository.UpdateImageEntityByMediumId(request);
        }
    }
}
