namespace Licensing_Logic.ReleaseAccess;

/// <summary>
/// Captures service-level release-access configuration.
/// </summary>
public sealed class ApplicationReleaseAccessPolicy
{
    /// <summary>
    /// Initializes a new immutable release-access policy.
    /// </summary>
    /// <param name="allowPackageOverride">A value indicating whether administrator uploads may explicitly replace published package assets.</param>
    public ApplicationReleaseAccessPolicy(bool allowPackageOverride)
    {
        // Stored once and exposed read-only, so one singleton instance can be shared across all
        // requests.
        AllowPackageOverride = allowPackageOverride;
    }

    /// <summary>
    /// Gets a value indicating whether administrator uploads may explicitly replace published package assets.
    /// </summary>
    public bool AllowPackageOverride { get; }
}
