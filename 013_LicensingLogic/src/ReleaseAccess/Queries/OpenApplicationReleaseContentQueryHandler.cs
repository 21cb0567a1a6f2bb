/*
 * Opens the content of one release access by forwarding the access id and the Anonymous flag from
 * the query to OpenContentAsync, and returns its ApplicationReleaseContent unchanged.
 */
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Repositories;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed class OpenApplicationReleaseContentQueryHandler : IRequestHandler<OpenApplicationReleaseContentQuery, ApplicationReleaseContent>
{
    private readonly IApplicationReleaseAccessRepository _repository;

    public OpenApplicationReleaseContentQueryHandler(IApplicationReleaseAccessRepository repository)
        => _repository = repository;

    /// <summary>
    /// Anonymous is passed through untouched, so any difference between anonymous and identified
    /// access is decided by the repository.
    /// </summary>
    public Task<ApplicationReleaseContent> Handle(OpenApplicationReleaseContentQuery request, CancellationToken cancellationToken)
        => _repository.OpenContentAsync(request.ApplicationReleaseAccessId, request.Anonymous, cancellationToken);
}
