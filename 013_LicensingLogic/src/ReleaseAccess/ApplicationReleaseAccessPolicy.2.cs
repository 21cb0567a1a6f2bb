/*
 * Immutable record holding one flag, AllowPackageOverride, compared by value.
 */
namespace Licensing_Logic.ReleaseAccess
{
    public sealed record ApplicationReleaseAccessPolicy(bool AllowPackageOverride);
}
