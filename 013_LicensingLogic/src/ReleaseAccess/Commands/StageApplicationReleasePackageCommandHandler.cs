/*
 * Rejects bad upload requests before any repository work and passes the package stream through
 * unread. Staging itself and the inspection result come entirely from the repository.
 */
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

/// <summary>
/// Stages an uploaded release package.
/// </summary>
public sealed class StageApplicationReleasePackageCommandHandler(
    Repositories.IApplicationReleaseAccessRepository repository) : IRequestHandler<StageApplicationReleasePackageCommand, Licensing_Domain.ReleaseAccess.ApplicationReleasePackageInspection>
{
    /// <summary>
    /// Validates the request before passing the supplied package to the repository for staging.
    /// </summary>
    public Task<Licensing_Domain.ReleaseAccess.ApplicationReleasePackageInspection> Handle(
        StageApplicationReleasePackageCommand request,
        CancellationToken cancellationToken)
    {
        // The check order means a bad id is reported before a wrong kind or file name.
        if (request.ApplicationId <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(request.ApplicationId));
        }

        // External URL entries have no package. They go through
        // SaveExternalApplicationReleaseAccessCommandHandler instead.
        if (request.AccessKind == Licensing_Domain.ReleaseAccess.ApplicationReleaseAccessKind.ExternalUrl)
        {
            throw new ArgumentException("External URLs are saved without a package upload.", nameof(request.AccessKind));
        }

        // Only the name's extension is checked here. The package contents are not opened, so a
        // renamed non-ZIP file passes this point.
        if (!request.OriginalFileName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidDataException("Hosted application releases must be uploaded as a ZIP file.");
        }

        return repository.StagePackageAsync(
            request.ApplicationId,
            request.AccessKind,
            request.OriginalFileName,
            request.Package,
            cancellationToken);
    }
}
