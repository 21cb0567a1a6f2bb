/*
 * Checks an administrator package-publication request in a fixed order and throws on the first
 * rule it breaks. On success it returns a new request in which the upload token and label are
 * trimmed and the version has been passed through DottedVersion.NormalizeRequired. Every other
 * field is copied over unchanged, so callers should continue with the returned copy rather than
 * the input.
 */
using Licensing_Domain.ReleaseAccess;

namespace Licensing_Logic.ReleaseAccess;

/// <summary>
/// Validates administrator package publication requests and produces a normalized copy.
/// </summary>
public static class ApplicationReleasePublishRequestValidator
{
    /// <summary>
    /// Validates a publication request against the release-access policy and returns a trimmed, normalized copy.
    /// </summary>
    /// <param name="request">The administrator publication request.</param>
    /// <param name="policy">The service-level release-access policy.</param>
    /// <returns>A normalized copy of the request.</returns>
    public static ApplicationReleasePublishRequest ValidateAndCopy(
        ApplicationReleasePublishRequest request,
        ApplicationReleaseAccessPolicy policy)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(policy);

        // Zero and negative identifiers are rejected. Because this check comes before the
        // access-kind and text checks, a request with several faults reports the identifier first.
        if (request.ApplicationId <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(request.ApplicationId));
        }

        // Any access kind other than ExternalUrl goes on to the upload checks below; URL releases
        // must use their own command.
        if (request.AccessKind == ApplicationReleaseAccessKind.ExternalUrl)
        {
            throw new ArgumentException("Use the external release-access command for URLs.", nameof(request.AccessKind));
        }

        // A null, empty or whitespace-only token fails here, which also guarantees the Trim call
        // in the copy below never sees null.
        if (string.IsNullOrWhiteSpace(request.UploadToken))
        {
            throw new ArgumentException("Inspect and stage the ZIP before publishing it.", nameof(request.UploadToken));
        }

        if (string.IsNullOrWhiteSpace(request.Label))
        {
            throw new ArgumentException("A release label is required.", nameof(request.Label));
        }

        // This is an error only when both sides disagree. A request with OverrideExisting false
        // passes whatever the policy says, and a policy allowing overrides accepts either value.
        if (request.OverrideExisting && !policy.AllowPackageOverride)
        {
            throw new InvalidOperationException(
                "Package override is disabled by ApplicationReleaseAccess:AllowPackageOverride.");
        }

        // Only the first tuple item from NormalizeRequired is kept as the version; the label is
        // required above, but the version's own checks live inside NormalizeRequired.
        return new ApplicationReleasePublishRequest
        {
            ApplicationId = request.ApplicationId,
            UploadToken = request.UploadToken.Trim(),
            Version = DottedVersion.NormalizeRequired(request.Version).Item1,
            ReleaseNotes = request.ReleaseNotes,
            ReleasedAtUtc = request.ReleasedAtUtc,
            AccessKind = request.AccessKind,
            Platform = request.Platform,
            Label = request.Label.Trim(),
            MainExecutableRelativePath = request.MainExecutableRelativePath,
            PermittedForAnonymousUsers = request.PermittedForAnonymousUsers,
            IsActive = request.IsActive,
            SortOrder = request.SortOrder,
            OverrideExisting = request.OverrideExisting,
            AdministratorActor = request.AdministratorActor,
            AdministratorSource = request.AdministratorSource,
        };
    }
}
