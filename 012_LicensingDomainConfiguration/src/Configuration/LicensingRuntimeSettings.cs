/*
 * Holds the licensing service's runtime options in three groups of init-only properties; each
 * group is created by default, so a group that is never set reads as false, zero or empty values
 * rather than null.
 */
namespace Licensing_Domain.Configuration;

/// <summary>
/// The runtime options the licensing service reads from its settings store.
/// </summary>
public sealed class LicensingRuntimeSettings
{
    public LicensingAdminRuntimeSettings LicensingAdmin { get; init; } = new();
    public ApplicationReleaseStorageRuntimeSettings ApplicationReleaseStorage { get; init; } = new();
    public ApplicationReleaseAccessRuntimeSettings ApplicationReleaseAccess { get; init; } = new();
}

public sealed class LicensingAdminRuntimeSettings
{
    public bool RequireAuthentication { get; init; }
    public IReadOnlyList<string> AllowedWindowsGroups { get; init; } = [];
}

public sealed class ApplicationReleaseStorageRuntimeSettings
{
    public string RootPath { get; init; } = string.Empty;
    public string PublicBaseUrl { get; init; } = string.Empty;
    /// <summary>
    /// These limits default to zero, and nothing here checks their range.
    /// </summary>
    public long MaximumUploadBytes { get; init; }
    public long MaximumExpandedBytes { get; init; }
    public int MaximumArchiveEntries { get; init; }
}

public sealed class ApplicationReleaseAccessRuntimeSettings
{
    public bool AllowPackageOverride { get; init; }
}
