/*
 * Declares a parameterless query and its handler, which asks the repository for the ids of publish
 * jobs it counts as recoverable and returns them as a read-only list of Guid values.
 */
using Licensing_Logic.ReleaseAccess.Repositories;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Queries;

/// <summary>
/// Carries no data, so all instances are equal under record value equality.
/// </summary>
public sealed record GetRecoverableApplicationReleasePublishJobsQuery : IRequest<IReadOnlyList<Guid>>;

public sealed class GetRecoverableApplicationReleasePublishJobsQueryHandler : IRequestHandler<GetRecoverableApplicationReleasePublishJobsQuery, IReadOnlyList<Guid>>
{
    private readonly IApplicationReleaseAccessRepository _repository;

    public GetRecoverableApplicationReleasePublishJobsQueryHandler(IApplicationReleaseAccessRepository repository)
        => _repository = repository;

    /// <summary>
    /// The query argument is unused; which jobs qualify is decided inside
    /// GetRecoverablePublishJobIdsAsync.
    /// </summary>
    public Task<IReadOnlyList<Guid>> Handle(GetRecoverableApplicationReleasePublishJobsQuery query, CancellationToken cancellationToken)
        => _repository.GetRecoverablePublishJobIdsAsync(cancellationToken);
}
