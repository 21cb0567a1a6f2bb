/*
 * Answers the matrix query for one application by passing its ApplicationId to the release-access
 * repository and returning that result; MediatR picks this handler by the query and
 * ApplicationReleaseMatrix types.
 */
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Repositories;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed class GetApplicationReleaseMatrixQueryHandler : IRequestHandler<GetApplicationReleaseMatrixQuery, ApplicationReleaseMatrix>
{
    private readonly IApplicationReleaseAccessRepository _repository;

    public GetApplicationReleaseMatrixQueryHandler(IApplicationReleaseAccessRepository repository)
        => _repository = repository;

    /// <summary>
    /// Returns the repository task without awaiting it, so failures and cancellation surface from
    /// GetMatrixAsync itself.
    /// </summary>
    public Task<ApplicationReleaseMatrix> Handle(GetApplicationReleaseMatrixQuery request, CancellationToken cancellationToken)
        => _repository.GetMatrixAsync(request.ApplicationId, cancellationToken);
}
