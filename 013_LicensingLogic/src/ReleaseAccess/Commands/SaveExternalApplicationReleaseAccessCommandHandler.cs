/*
 * Checks an external release entry, tidies its label and optional version, and forwards it to the
 * repository. The checks read the supplied request, and the same object is changed in place and
 * then saved.
 */
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

/// <summary>
/// Validates an external release location and saves it as supplied.
/// </summary>
public sealed class SaveExternalApplicationReleaseAccessCommandHandler(
    Repositories.IApplicationReleaseAccessRepository repository) : IRequestHandler<SaveExternalApplicationReleaseAccessCommand, Licensing_Domain.ReleaseAccess.ApplicationReleaseAccess>
{
    /// <summary>
    /// Normalises the supplied label and version and saves the external release access.
    /// </summary>
    public Task<Licensing_Domain.ReleaseAccess.ApplicationReleaseAccess> Handle(
        SaveExternalApplicationReleaseAccessCommand command,
        CancellationToken cancellationToken)
    {
        // This is the request object held by the command, so the trimmed label and normalised
        // version are visible to anything that still holds the command.
        Licensing_Domain.ReleaseAccess.ApplicationReleaseExternalRequest request = command.Request;
        if (request.ApplicationId <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(request.ApplicationId));
        }

        // Only absoluteness is checked. Any URI scheme is accepted.
        if (!Uri.TryCreate(request.ExternalUrl, UriKind.Absolute, out _))
        {
            throw new ArgumentException("External release access must be an absolute URI.", nameof(request.ExternalUrl));
        }

        if (string.IsNullOrWhiteSpace(request.Label))
        {
            throw new ArgumentException("A release label is required.", nameof(request.Label));
        }

        request.Label = request.Label.Trim();
        // The version is optional here. A blank version is saved as it came.
        if (!string.IsNullOrWhiteSpace(request.Version))
        {
            request.Version = Licensing_Domain.ReleaseAccess.DottedVersion.NormalizeRequired(request.Version).Normalized;
        }

        return repository.SaveExternalAsync(request, cancellationToken);
    }
}
