/*
 * Defines the MediatR delete and save commands for Application entities. Their nested handlers
 * forward to Application_LogicImplementation, which validates through the repository and throws
 * when validation fails, so that exception surfaces from the mediator call.
 */
using MediatR;
using LicensingAPI_Logic.Interfaces;
using LicensingAPI_Logic.Entities;

namespace LicensingAPI_Logic.Application_Logic.Commands;

public class DeleteByIdCommand(int _id) : IRequest
{
    public int Id { get; set; } = _id;

    public class DeleteByIdCommandHandler(IApplication_Repository repository) : IRequestHandler<DeleteByIdCommand>
    {
        public async Task Handle(DeleteByIdCommand request, CancellationToken cancellationToken)
        {
            await Application_LogicImplementation.DeleteById(repository, request);
        }
    }
}

public class SaveCommand(Entities.Application _obj) : IRequest<int>
{
    public Entities.Application Obj { get; set; } = _obj;

    public class SaveCommandHandler(IApplication_Repository repository) : IRequestHandler<SaveCommand, int>
    {
        /// <summary>
        /// Returns the task directly instead of awaiting it, so a validation exception arrives
        /// through that task.
        /// </summary>
        public Task<int> Handle(SaveCommand request, CancellationToken cancellationToken)
        {
            return Application_LogicImplementation.Save(repository, request);
        }
    }
}
