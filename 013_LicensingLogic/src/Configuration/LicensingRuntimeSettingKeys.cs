namespace Licensing_Logic.Configuration;

/// <summary>
/// Canonical keys for administrator-editable settings.
/// </summary>
public static class LicensingRuntimeSettingKeys
{
	/// <summary>
	/// Whether administrators must be authenticated Windows users.
	/// </summary>
	public const string RequireAuthentication =
		"LicensingAdmin:RequireAuthentication";

	/// <summary>
	/// Windows groups whose members are allowed to administer licensing.
	/// </summary>
	public const string AllowedWindowsGroups =
		"LicensingAdmin:AllowedWindowsGroups";

	/// <summary>
	/// Release storage keys share one prefix so they group together in settings.
	/// </summary>
	public const string RootPath = "ApplicationReleaseStorage:RootPath";
	public const string PublicBaseUrl =
		"ApplicationReleaseStorage:PublicBaseUrl";
	/// <summary>
	/// The upload limit applies to the package as sent; the expanded limit and entry count bound
	/// what unpacking an archive may produce.
	/// </summary>
	public const string MaximumUploadBytes =
		"ApplicationReleaseStorage:MaximumUploadBytes";
	public const string MaximumExpandedBytes =
		"ApplicationReleaseStorage:MaximumExpandedBytes";
	public const string MaximumArchiveEntries =
		"ApplicationReleaseStorage:MaximumArchiveEntries";

	/// <summary>
	/// Controls whether a package publish can replace an existing package
	/// that has the same application, version, and platform.
	/// </summary>
	public const string AllowPackageOverride =
		"ApplicationReleaseAccess:AllowPackageOverride";
}
