/*
 * Checks an edit to an existing release entry, tidies its label and version in place, then hands
 * the same request to the repository update. How the version is handled depends on the access
 * kind.
 */
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

/// <summary>
/// Validates and saves edits to an existing release access entry.
/// </summary>
public sealed class UpdateApplicationReleaseAccessCommandHandler(
    Repositories.IApplicationReleaseAccessRepository repository) : IRequestHandler<UpdateApplicationReleaseAccessCommand, Licensing_Domain.ReleaseAccess.ApplicationReleaseAccess>
{
    /// <summary>
    /// Normalises the typed label and version, then saves the update.
    /// </summary>
    public Task<Licensing_Domain.ReleaseAccess.ApplicationReleaseAccess> Handle(
        UpdateApplicationReleaseAccessCommand command,
        CancellationToken cancellationToken)
    {
        // The request is changed in place, so the caller's command sees the trimmed label and
        // normalised version.
        Licensing_Domain.ReleaseAccess.ApplicationReleaseAccessUpdateRequest request = command.Request;
        if (request.ApplicationReleaseAccessId <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(request.ApplicationReleaseAccessId));
        }

        if (string.IsNullOrWhiteSpace(request.Label))
        {
            throw new ArgumentException("A release label is required.", nameof(request.Label));
        }

        request.Label = request.Label.Trim();
        // Any kind other than ExternalUrl always has its version passed to NormalizeRequired, even
        // when blank, so hosted entries need a version. An ExternalUrl entry with a blank version
        // is left unchanged.
        if (request.AccessKind != Licensing_Domain.ReleaseAccess.ApplicationReleaseAccessKind.ExternalUrl ||
            !string.IsNullOrWhiteSpace(request.Version))
        {
            request.Version = Licensing_Domain.ReleaseAccess.DottedVersion.NormalizeRequired(request.Version).Normalized;
        }

        return repository.UpdateAsync(request, cancellationToken);
    }
}
