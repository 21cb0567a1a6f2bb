/*
 * Defines two MediatR queries that list applications; each handler gets the repository through its
 * constructor and returns the repository's task unchanged, GetAll for the full list and
 * GetAllForLookup for the lookup list.
 */
using MediatR;
using LicensingAPI_Logic.Interfaces;

namespace LicensingAPI_Logic.Application_Logic.Queries;

/// <summary>
/// Lists every application.
/// </summary>
public class GetAllQuery() : IRequest<IEnumerable<Entities.Application>>
{
    public class GetAllQueryHandler(IApplication_Repository repository) : IRequestHandler<GetAllQuery, IEnumerable<Entities.Application>>
    {
        public Task<IEnumerable<Entities.Application>> Handle(GetAllQuery request, CancellationToken cancellationToken)
        {
            // The task is passed through without awaiting, so the repository alone decides what
            // the list contains.
            return repository.GetAll();
        }
    }
}

/// <summary>
/// Lists the applications for lookups.
/// </summary>
public class GetAllForLookupQuery() : IRequest<IEnumerable<Entities.Application>>
{
    public class GetAllForLookupQueryHandler(IApplication_Repository repository) : IRequestHandler<GetAllForLookupQuery, IEnumerable<Entities.Application>>
    {
        public Task<IEnumerable<Entities.Application>> Handle(GetAllForLookupQuery request, CancellationToken cancellationToken)
        {
            return repository.GetAllForLookup();
        }
    }
}
