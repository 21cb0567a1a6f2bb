using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

/// <summary>
/// Queues a validated application release publish job.
/// </summary>
public sealed class QueueApplicationReleasePublishJobCommandHandler(
    Repositories.IApplicationReleaseAccessRepository repository,
    ApplicationReleaseAccessPolicy policy) : IRequestHandler<QueueApplicationReleasePublishJobCommand, Licensing_Domain.ReleaseAccess.ApplicationReleasePublishJob>
{
    /// <summary>
    /// Validates and copies the publish request against the policy, then hands it to the repository queue.
    /// </summary>
    public Task<Licensing_Domain.ReleaseAccess.ApplicationReleasePublishJob> Handle(
        QueueApplicationReleasePublishJobCommand command,
        CancellationToken cancellationToken)
    {
        // The repository receives the validated copy, never command.Request itself, so later
        // changes to the caller's object cannot reach the queued job.
        Licensing_Domain.ReleaseAccess.ApplicationReleasePublishRequest request =
            ApplicationReleasePublishRequestValidator.ValidateAndCopy(command.Request, policy);
        // Validation throws before this call, so an invalid request queues nothing.
        return repository.QueuePublishAsync(request, cancellationToken);
    }
}
