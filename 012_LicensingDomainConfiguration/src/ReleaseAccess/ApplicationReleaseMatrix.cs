namespace Licensing_Domain.ReleaseAccess;

/// <summary>
/// Every release of one application with the ways each is offered.
/// </summary>
public sealed class ApplicationReleaseMatrix
{
    public int ApplicationId { get; set; }
    public List<ApplicationRelease> Releases { get; set; } = [];
}

/// <summary>
/// One version of an application. VersionSortKey orders versions by ordinal comparison.
/// </summary>
public sealed class ApplicationRelease
{
    public string VersionSortKey { get; set; } = "";
    public List<ApplicationReleaseAccess> Accesses { get; set; } = [];
}

/// <summary>
/// One way a release is offered; RelativePath locates the stored package.
/// </summary>
public sealed class ApplicationReleaseAccess
{
    public ApplicationReleaseAccessKind AccessKind { get; set; }
    public ApplicationReleasePlatform Platform { get; set; }
    public bool IsActive { get; set; }
    public string RelativePath { get; set; } = "";
}

/// <summary>
/// A release as anonymous visitors see it.
/// </summary>
public sealed class PublicApplicationReleaseAccess
{
}

/// <summary>
/// What staging a package found; UploadToken names the staged package for publish or discard.
/// </summary>
public sealed class ApplicationReleasePackageInspection
{
    public string UploadToken { get; set; } = "";
}

/// <summary>
/// A queued publication; PublishJobId is what processing and dismissing name.
/// </summary>
public sealed class ApplicationReleasePublishJob
{
    public Guid PublishJobId { get; set; }
}
