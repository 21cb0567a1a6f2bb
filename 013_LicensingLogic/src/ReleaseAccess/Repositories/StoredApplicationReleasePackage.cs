/*
 * Immutable record grouping a package's two paths, file name, content type, length, Sha256 text,
 * main executable path, upload token and access kind.
 */
using Licensing_Domain.ReleaseAccess;

namespace Licensing_Logic.ReleaseAccess.Repositories
{
    /// <summary>
    /// Two instances are equal only when all nine values match; ContentLength is a long, so sizes
    /// past int range fit.
    /// </summary>
    public sealed record StoredApplicationReleasePackage(
        string RelativePath,
        string ContainerRelativePath,
        string OriginalFileName,
        string ContentType,
        long ContentLength,
        string Sha256,
        string MainExecutableRelativePath,
        string UploadToken,
        ApplicationReleaseAccessKind AccessKind);
}
