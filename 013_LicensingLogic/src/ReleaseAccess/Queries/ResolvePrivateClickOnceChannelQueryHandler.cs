/*
 * Finds the ClickOnce install entry for one application on Windows, Linux or Mac, taking the
 * release with the highest version key first. It returns null for a bad request or when no entry
 * matches.
 */
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Repositories;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed class ResolvePrivateClickOnceChannelQueryHandler(
    IApplicationReleaseAccessRepository repository)
    : IRequestHandler<ResolvePrivateClickOnceChannelQuery, ApplicationReleaseAccess?>
{
    public async Task<ApplicationReleaseAccess?> Handle(ResolvePrivateClickOnceChannelQuery request, CancellationToken cancellationToken)
    {
        // Non-positive ids and any other platform return null before the repository is queried.
        if (request.ApplicationId <= 0
            || request.Platform is not (ApplicationReleasePlatform.Windows or ApplicationReleasePlatform.Linux or ApplicationReleasePlatform.Mac))
        {
            return null;
        }

        ApplicationReleaseMatrix matrix = await repository.GetMatrixAsync(request.ApplicationId, cancellationToken);
        // The sort is ordinal on the string key, so "9" ranks above "10". Accesses are flattened
        // in that release order, so the first usable access in the highest-ranked release wins; no
        // match gives null.
        return matrix.Releases
            .OrderByDescending(release => release.VersionSortKey, StringComparer.Ordinal)
            .SelectMany(release => release.Accesses)
            .FirstOrDefault(access => access.AccessKind == ApplicationReleaseAccessKind.ClickOnceInstall
                                      && access.Platform == request.Platform
                                      && access.IsActive
                                      && !string.IsNullOrWhiteSpace(access.RelativePath));
    }
}
