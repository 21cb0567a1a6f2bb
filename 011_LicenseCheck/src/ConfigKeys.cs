/*
 * Holds licensing configuration names: constants for the settings file, section and fields,
 * settable key names, and two wrappers for the ProgramData lookups, passing null.
 */
using RhoAppSettingsManagement.Logic;

namespace LicenseCheck
{
	public static class ConfigKeys
	{
		public const string LicensingSettingsFileName = "licensing.appsettings.json";
		public const string LicensingApiSection = "LicensingApi";
		public const string LicensingApiBaseUrl = "BaseUrl";
		public const string LicensingApiKey = "ApiKey";
		/// <summary>
		/// RemoveLocalLicenseState and CheckLicense use literal key strings except LastVisitKey, so
		/// renaming these keys does not change what those methods read or clear.
		/// </summary>
		public static string SavedUsername { get; set; } = "SavedUsername";
		public static string SavedPassword { get; set; } = "SavedPassword";
		public static string LastVisitKey { get; set; } = "LastVisit";
		public static string SavedGUID { get; set; } = "SavedGUID";
		public static string FENROREL_SILENTLY { get; set; } = "FENROREL_SILENTLY";

		public static string GetConfigPath_ProgramData()
		{
			return AppSettingsManager.GetConfigPath_ProgramData(null);
		}

		public static string GetFolder_ProgramData()
		{
			return AppSettingsManager.GetFolder_ProgramData(null);
		}
	}
}
