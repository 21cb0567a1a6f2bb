/*
 * Defines the MediatR queries that load one Application by Id, produce an empty Application from
 * the repository, and ask whether an Application may be deleted. Each nested handler returns the
 * task from Application_LogicImplementation without awaiting it. None of the handlers use the
 * cancellation token.
 */
using MediatR;
using LicensingAPI_Logic.Interfaces;
using EltaVik;
using LicensingAPI_Logic.Entities;

namespace LicensingAPI_Logic.Application_Logic.Queries;

#region GetById_With_DetailInfo

public class GetByIdQuery(int _id) : IRequest<Entities.Application>
{
    public int Id { get; set; } = _id;

    public class GetByIdQueryHandler(IApplication_Repository repository) : IRequestHandler<GetByIdQuery, Entities.Application>
    {
        public Task<Entities.Application> Handle(GetByIdQuery request, CancellationToken cancellationToken)
        {
            return Application_LogicImplementation.GetById(repository, request);
        }
    }
}

#endregion

/// <summary>
/// Carries no data; the handler's only input is the repository.
/// </summary>
public class GetEmptyEntityQuery() : IRequest<Entities.Application>
{
    public class GetEmptyEntityQueryHandler(IApplication_Repository repository) : IRequestHandler<GetEmptyEntityQuery, Entities.Application>
    {
        public Task<Entities.Application> Handle(GetEmptyEntityQuery request, CancellationToken cancellationToken)
        {
            return Application_LogicImplementation.GetEmptyEntity(repository, request);
        }
    }
}

/// <summary>
/// Returns the same result type as the save check, with IsValid false and a Reason when
/// deletion is refused.
/// </summary>
public class ValidForDeleteQuery(int _id) : IRequest<ValidForSaveResult>
{
    public int Id { get; set; } = _id;

    /// <summary>
    /// Unlike DeleteByIdCommand, this handler only reports the validation result and does not
    /// itself throw when deletion is refused.
    /// </summary>
    public class ValidForDeleteQueryHandler(IApplication_Repository repository) : IRequestHandler<ValidForDeleteQuery, ValidForSaveResult>
    {
        public Task<ValidForSaveResult> Handle(ValidForDeleteQuery request, CancellationToken cancellationToken)
        {
            return Application_LogicImplementation.ValidForDelete(repository, request);
        }
    }
}
