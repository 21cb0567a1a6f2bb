/*
 * Opens one resource inside a release access, passing the access id, the resource's relative path
 * and the Anonymous flag to OpenResourceAsync in that order, and returns the resulting
 * ApplicationReleaseContent.
 */
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Repositories;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed class OpenApplicationReleaseResourceQueryHandler : IRequestHandler<OpenApplicationReleaseResourceQuery, ApplicationReleaseContent>
{
    private readonly IApplicationReleaseAccessRepository _repository;

    public OpenApplicationReleaseResourceQueryHandler(IApplicationReleaseAccessRepository repository)
        => _repository = repository;

    /// <summary>
    /// Nothing here checks ResourceRelativePath; it is handed to the repository exactly as
    /// received.
    /// </summary>
    public Task<ApplicationReleaseContent> Handle(OpenApplicationReleaseResourceQuery request, CancellationToken cancellationToken)
        => _repository.OpenResourceAsync(request.ApplicationReleaseAccessId, request.ResourceRelativePath, request.Anonymous, cancellationToken);
}
