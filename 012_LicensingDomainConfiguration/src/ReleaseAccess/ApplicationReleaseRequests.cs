namespace Licensing_Domain.ReleaseAccess;

/// <summary>
/// An administrator's request to publish a staged package.
/// </summary>
public sealed class ApplicationReleasePublishRequest
{
    public int ApplicationId { get; set; }
    public string UploadToken { get; set; } = "";
    public string Version { get; set; } = "";
    public string? ReleaseNotes { get; set; }
    public DateTime? ReleasedAtUtc { get; set; }
    public ApplicationReleaseAccessKind AccessKind { get; set; }
    public ApplicationReleasePlatform Platform { get; set; }
    public string Label { get; set; } = "";
    public string? MainExecutableRelativePath { get; set; }
    public bool PermittedForAnonymousUsers { get; set; }
    public bool IsActive { get; set; }
    public int SortOrder { get; set; }
    public bool OverrideExisting { get; set; }
    public string AdministratorActor { get; set; } = "";
    public string? AdministratorSource { get; set; }
}

/// <summary>
/// An administrator's request to offer a release by a link elsewhere.
/// </summary>
public sealed class ApplicationReleaseExternalRequest
{
    public int ApplicationId { get; set; }
    public string ExternalUrl { get; set; } = "";
    public string Label { get; set; } = "";
    public string? Version { get; set; }
}

/// <summary>
/// An administrator's change to the metadata of one published access.
/// </summary>
public sealed class ApplicationReleaseAccessUpdateRequest
{
    public long ApplicationReleaseAccessId { get; set; }
    public ApplicationReleaseAccessKind AccessKind { get; set; }
    public string Label { get; set; } = "";
    public string? Version { get; set; }
}
