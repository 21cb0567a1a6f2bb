/*
 * Immutable pair of path strings, compared by value and never validated here.
 */
namespace Licensing_Logic.ReleaseAccess.Repositories
{
    public sealed record RelocatedApplicationReleasePackage(
        string RelativePath,
        string ContainerRelativePath);
}
