using System;
using System.IO;
using RhoAppSettingsManagement.Logic;

namespace LicenseCheck
{
	/// <summary>
	/// Where the licence file lies and how the licensing API is reached. The API address and key
	/// come from the settings file ConfigKeys names, beside the program; the licence file lies in
	/// the ProgramData folder beside the saved credentials.
	/// </summary>
	public static class Program
	{
		public const string LicenseFileName = "license.lic";

		public static string GetLicenseFilePath()
		{
			return Path.Combine(ConfigKeys.GetFolder_ProgramData(), LicenseFileName);
		}

		public static string GetLicensingSettingsPath()
		{
			return Path.Combine(AppContext.BaseDirectory, ConfigKeys.LicensingSettingsFileName);
		}

		public static string GetObriBexLicense_API_URL()
		{
			return AppSettingsManager.GetValue(GetLicensingSettingsPath(), ConfigKeys.LicensingApiSection + ":" + ConfigKeys.LicensingApiBaseUrl);
		}

		public static string GetObriBexLicense_API_KEY()
		{
			return AppSettingsManager.GetValue(GetLicensingSettingsPath(), ConfigKeys.LicensingApiSection + ":" + ConfigKeys.LicensingApiKey);
		}
	}
}
