/*
 * Resolves the external Uri for a release access by forwarding the access id and Anonymous flag to
 * ResolveExternalAsync; the handler holds only the injected repository.
 */
using Licensing_Logic.ReleaseAccess.Repositories;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed class ResolveApplicationReleaseExternalUrlQueryHandler : IRequestHandler<ResolveApplicationReleaseExternalUrlQuery, Uri>
{
    private readonly IApplicationReleaseAccessRepository _repository;

    public ResolveApplicationReleaseExternalUrlQueryHandler(IApplicationReleaseAccessRepository repository)
        => _repository = repository;

    /// <summary>
    /// The Uri is returned as the repository gives it, without awaiting, so its failures reach the
    /// MediatR caller.
    /// </summary>
    public Task<Uri> Handle(ResolveApplicationReleaseExternalUrlQuery request, CancellationToken cancellationToken)
        => _repository.ResolveExternalAsync(request.ApplicationReleaseAccessId, request.Anonymous, cancellationToken);
}
