/*
 * Turns each release-access MediatR command into a call on the injected
 * IApplicationReleaseAccessRepository and holds no state of its own, so the handlers are
 * independent and need no call order between them. Most handlers pass the command's fields
 * straight through. Two add logic of their own: discarding a staged package skips blank upload
 * tokens, and publishing validates the request against ApplicationReleaseAccessPolicy before the
 * repository sees it.
 */
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Repositories;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

/// <summary>
/// The command has no members, so the cleanup call gets nothing but the cancellation token.
/// </summary>
public sealed record CleanupApplicationReleaseStagingCommand : IRequest;

public sealed class CleanupApplicationReleaseStagingCommandHandler(IApplicationReleaseAccessRepository repository)
    : IRequestHandler<CleanupApplicationReleaseStagingCommand>
{
    public async Task Handle(CleanupApplicationReleaseStagingCommand command, CancellationToken cancellationToken)
    {
        await repository.CleanupReleaseStagingAsync(cancellationToken);
    }
}

public sealed class DeleteApplicationReleaseAccessCommandHandler(IApplicationReleaseAccessRepository repository)
    : IRequestHandler<DeleteApplicationReleaseAccessCommand>
{
    public async Task Handle(DeleteApplicationReleaseAccessCommand request, CancellationToken cancellationToken)
    {
        // The administrator actor and source go to the repository along with the access id.
        await repository.DeleteAccessAsync(request.ApplicationReleaseAccessId, request.AdministratorActor, request.AdministratorSource, cancellationToken);
    }
}

public sealed class DeleteApplicationReleaseCommandHandler(IApplicationReleaseAccessRepository repository)
    : IRequestHandler<DeleteApplicationReleaseCommand>
{
    public async Task Handle(DeleteApplicationReleaseCommand request, CancellationToken cancellationToken)
    {
        // Mirrors the access delete but targets a whole release by its ApplicationReleaseId, again
        // passing the administrator actor and source.
        await repository.DeleteVersionAsync(request.ApplicationReleaseId, request.AdministratorActor, request.AdministratorSource, cancellationToken);
    }
}

public sealed class DiscardStagedApplicationReleasePackageCommandHandler(IApplicationReleaseAccessRepository repository)
    : IRequestHandler<DiscardStagedApplicationReleasePackageCommand>
{
    public async Task Handle(DiscardStagedApplicationReleasePackageCommand command, CancellationToken cancellationToken)
    {
        // A null, empty or whitespace-only token ends the handler without error and without
        // touching the repository.
        if (string.IsNullOrWhiteSpace(command.UploadToken))
        {
            return;
        }

        await repository.DiscardStagedPackageAsync(command.UploadToken, cancellationToken);
    }
}

public sealed class DismissApplicationReleasePublishFailureCommandHandler(IApplicationReleaseAccessRepository repository)
    : IRequestHandler<DismissApplicationReleasePublishFailureCommand>
{
    public async Task Handle(DismissApplicationReleasePublishFailureCommand command, CancellationToken cancellationToken)
    {
        await repository.DismissFailedPublishJobAsync(command.PublishJobId, cancellationToken);
    }
}

public sealed class ProcessApplicationReleasePublishJobCommandHandler(IApplicationReleaseAccessRepository repository)
    : IRequestHandler<ProcessApplicationReleasePublishJobCommand>
{
    public async Task Handle(ProcessApplicationReleasePublishJobCommand command, CancellationToken cancellationToken)
    {
        await repository.ProcessPublishJobAsync(command.PublishJobId, cancellationToken);
    }
}

public sealed class PublishApplicationReleaseAccessCommandHandler(
    IApplicationReleaseAccessRepository repository,
    ApplicationReleaseAccessPolicy policy)
    : IRequestHandler<PublishApplicationReleaseAccessCommand, ApplicationReleaseAccess>
{
    public Task<ApplicationReleaseAccess> Handle(PublishApplicationReleaseAccessCommand command, CancellationToken cancellationToken)
    {
        // Validation runs before any repository call, so an invalid request never reaches
        // PublishAsync; the repository gets the value returned by ValidateAndCopy, not
        // command.Request.
        ApplicationReleasePublishRequest request = ApplicationReleasePublishRequestValidator.ValidateAndCopy(command.Request, policy);
        // The repository task is returned directly without awaiting, so its result or exception
        // passes to the caller unchanged.
        return repository.PublishAsync(request, cancellationToken);
    }
}
