namespace Licensing_Domain.ReleaseAccess;

/// <summary>
/// How a release is offered: a link elsewhere, a ClickOnce installer, or a hosted set of files.
/// Sent as a number.
/// </summary>
public enum ApplicationReleaseAccessKind
{
    ExternalUrl = 0,
    ClickOnceInstall = 1,
    WebFileset = 2
}

/// <summary>
/// Platform a release is built for; sent as a number.
/// </summary>
public enum ApplicationReleasePlatform
{
    AnyCpu = 0,
    X64 = 1,
    X86 = 2,
    Windows = 3,
    Linux = 4,
    Mac = 5
}
