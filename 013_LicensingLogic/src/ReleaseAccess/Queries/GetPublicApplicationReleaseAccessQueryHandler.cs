/*
 * Returns the public release-access entries of one application by passing the query's
 * ApplicationId to the repository's GetPublicAsync; the handler keeps no state beyond the injected
 * repository.
 */
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Repositories;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed class GetPublicApplicationReleaseAccessQueryHandler : IRequestHandler<GetPublicApplicationReleaseAccessQuery, IReadOnlyList<PublicApplicationReleaseAccess>>
{
    private readonly IApplicationReleaseAccessRepository _repository;

    public GetPublicApplicationReleaseAccessQueryHandler(IApplicationReleaseAccessRepository repository)
        => _repository = repository;

    /// <summary>
    /// The list comes back exactly as the repository produces it, with no filtering or ordering
    /// here.
    /// </summary>
    public Task<IReadOnlyList<PublicApplicationReleaseAccess>> Handle(GetPublicApplicationReleaseAccessQuery request, CancellationToken cancellationToken)
        => _repository.GetPublicAsync(request.ApplicationId, cancellationToken);
}
