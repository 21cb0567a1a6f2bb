/*
 * Runs the license check for an application license type: CheckLicense reads the application
 * identity from a fresh license object's verifier token, lets FrmLicenseInfo load and judge the
 * license file, shows that form when needed, and then reads the license again after the form
 * closes. RegisterVisit reports a visit to the licensing web API through MediatR and may delete
 * the license file when the server rejects it. LastVisitStillValid decides whether an offline
 * lease still holds. RemoveLocalLicenseState clears saved licensing keys from the ProgramData
 * config and then the license file.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using LicenseCheckHelper;
using LicensingAPI_WebClient;
using Licensing_Helper;
using MediatR;
using Microsoft.Win32;
using RhoComputerRoutines;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalraVia.Conversions;
using PeldeRex;
using RhoAppSettingsManagement.Logic;

namespace LicenseCheck
{
	/// <summary>
	/// Pairs a license object with its status and message; SetLicense and CheckLicense return it.
	/// </summary>
	public class CheckedLicense<T>
	{
		public CheckedLicense(T license, LicenseStatus status, string message = "")
		{
			License = license;
			Status = status;
			Message = message;
		}

		public T License { get; set; }
		public LicenseStatus Status { get; set; }
		public string Message { get; set; }
	}

	public static class CommonMethods
	{
		/// <summary>
		/// ShowJustIfInvalid: Wenn die Lizenz gültig ist, ist es nicht nötig die Lizenz Informationsmaske anzuzeigen. Sollte sie trotzdem mit
		/// einem Button geöffnet werden, soll sie natürlich angezeigt werden (aufgerufen von der App)
		/// </summary>
		public static async Task<CheckedLicense<T>> CheckLicense<T>(bool exitOnInvalidLicense, bool showJustIfInvalid, bool? allowedToRegisterVisit = null) where T : LicenseEntity, new()
		{
			// This instance is used only to read the token's application identity; the license
			// returned comes from the form.
			var license = new T();
			var token = license.GetVerifierToken();
			int appId = token.StaticVariables.APPLICATION_ID;
			string appName = token.StaticVariables.APPLICATION_NAME;

			// Throws before any UI is built when the id is not positive or the name is blank.
			if (appId <= 0 || string.IsNullOrWhiteSpace(appName))
			{
				throw new InvalidOperationException(
					$"{typeof(T).Name} does not define a valid licensing application identity.");
			}

			FrmLicenseInfo frm = new FrmLicenseInfo(appId, token, appName, false);
			// With no caller choice, the FENROREL_SILENTLY setting decides; a missing or blank
			// value means true, and any other value goes through ToBooleanFromDatabase with false
			// as its fallback.
			if (allowedToRegisterVisit == null)
			{
				string preferredValue = AppSettingsManager.GetValue(AppSettingsManager.GetConfigPath_ProgramData(null), "FENROREL_SILENTLY");
				allowedToRegisterVisit = true;
				if (!string.IsNullOrWhiteSpace(preferredValue))
				{
					allowedToRegisterVisit = preferredValue.ToBooleanFromDatabase(false);
				}
			}
			CheckedLicense<T> checkedLic = await frm.SetLicense<T>((bool)allowedToRegisterVisit);
			// The dialog opens when the license is unusable or when showJustIfInvalid is false; a
			// Valid license with showJustIfInvalid true returns at once without UI.
			if (!IsUsable(checkedLic.Status) || !showJustIfInvalid)
			{
				frm.ShowDialog();
				// A removal inside the dialog ends the app and returns an empty T marked
				// LicenseNotValid.
				if (frm.LocalLicenseRemoved)
				{
					ExitAfterLocalLicenseRemoval();
					return new CheckedLicense<T>(new T(), LicenseStatus.LicenseNotValid, frm._LicenseStateMsg);
				}
				// Re-reads the license to pick up any activation made in the dialog, with visit
				// registration off so no second web call is made.
				checkedLic = await frm.SetLicense<T>(false);
				if (exitOnInvalidLicense && !IsUsable(checkedLic.Status))
				{
					// Exit is only requested; the result is still returned to the caller.
					Application.Exit();
				}
			}
			return checkedLic;
		}

		/// <summary>
		/// Valid and Trial are the only usable states.
		/// </summary>
		private static bool IsUsable(LicenseStatus status)
		{
			return status == LicenseStatus.Valid || status == LicenseStatus.Trial;
		}

		/// <summary>
		/// If any open form is still not disposed after Application.Exit, Environment.Exit ends the
		/// process.
		/// </summary>
		internal static void ExitAfterLocalLicenseRemoval()
		{
			Application.Exit();
			if (Application.OpenForms.Cast<Form>().Any(form => !form.IsDisposed))
			{
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Config keys are cleared first, and the file is deleted only after every key is confirmed
		/// gone.
		/// </summary>
		internal static void RemoveLocalLicenseState(string licenseFilePath, string configPath)
		{
			ArgumentException.ThrowIfNullOrWhiteSpace(licenseFilePath);
			ArgumentException.ThrowIfNullOrWhiteSpace(configPath);

			// Both "LV" and ConfigKeys.LastVisitKey are removed; the other key names are literals
			// here.
			var legacyLastVisitKeyName = "LV";
			var keys = new List<string> { "SavedUsername", "SavedPassword", "SavedGUID", legacyLastVisitKeyName, ConfigKeys.LastVisitKey };
			AppSettingsManager.RemoveKey(configPath, keys);
			// Reads each key again, and any key still returning a value aborts with an IOException
			// naming it.
			var remainingKeys = keys
				.Where(key => AppSettingsManager.GetValue(configPath, key) != null)
				.ToArray();
			if (remainingKeys.Length > 0)
			{
				throw new IOException($"Could not clear local licensing state: {string.Join(", ", remainingKeys)}.");
			}

			if (File.Exists(licenseFilePath))
			{
				// Clearing the attributes lets a read-only file be deleted; a file that is still
				// present afterwards raises IOException, while a missing file is not an error.
				File.SetAttributes(licenseFilePath, FileAttributes.Normal);
				File.Delete(licenseFilePath);
				if (File.Exists(licenseFilePath))
				{
					throw new IOException("The local license file could not be removed.");
				}
			}
		}

		/// <summary>
		/// Licenses without an enforced offline lease always pass.
		/// </summary>
		public static bool LastVisitStillValid(LicenseEntity lic)
		{
			if (!lic.EnforceOfflineLease)
				return true;

			// Example: with no OfflineValidUntilUtc, issue time t and
			// MaxAllowedLicenseValidWithoutCheckIn 30 give an expiry of t plus 30 days; a value of
			// -5 is clamped, so the expiry equals t.
			var issuedUtc = lic.IssuedAtUtc != default ? NormalizeUtc(lic.IssuedAtUtc) : NormalizeUtc(lic.CreateDateTime);
			var expiryUtc = lic.OfflineValidUntilUtc != default
				? NormalizeUtc(lic.OfflineValidUntilUtc)
				: issuedUtc.AddDays(Math.Max(0, lic.MaxAllowedLicenseValidWithoutCheckIn)); // purely-offline fallback

			var now = DateTime.UtcNow;

			// Small clock skew buffer (5 minutes)
			const int skewMinutes = 5;

			// The issue time may lie up to 5 minutes ahead of now, but the expiry gets no
			// tolerance: an issue time 3 minutes ahead passes and one 6 minutes ahead fails.
			return issuedUtc <= now.AddMinutes(skewMinutes) && now <= expiryUtc;
		}

		/// <summary>
		/// An Unspecified kind is taken as already UTC, not converted.
		/// </summary>
		private static DateTime NormalizeUtc(DateTime value)
		{
			return value.Kind switch
			{
				DateTimeKind.Utc => value,
				DateTimeKind.Local => value.ToUniversalTime(),
				_ => DateTime.SpecifyKind(value, DateTimeKind.Utc)
			};
		}

		public static async Task<LicensingAPI_Logic.Administration_Logic.Commands.RegisterVisitResponse> RegisterVisit(
		string applicationName, string licenseString, bool removeLicenseIfNotCheckedProperily)
		{
			var uid = LicenseHandler.GenerateUID(applicationName);
			var ipString = await HardwareInfo.GetIPAddressAsync();
			// An empty address, or one starting with "error" in any letter case, is sent as
			// "unknown".
			if (String.IsNullOrEmpty(ipString) || ipString.ToLower().StartsWith("error"))
				ipString = "unknown";

			var mediator = LicensingAPI_WebClient.CommonMethods.Get_WebAPI_Mediator(Program.GetObriBexLicense_API_URL(), 1, Program.GetObriBexLicense_API_KEY());
			// The result stays ERROR_WEB_REQUEST unless the server answers.
			var registerResult = new LicensingAPI_Logic.Administration_Logic.Commands.RegisterVisitResponse()
			{ Result = LicensingAPI_Logic.Enums.RegisterVisitResponseEnum.ERROR_WEB_REQUEST };
			try
			{
				// An empty license string returns before any request, so the file-deletion step
				// below is skipped.
				if (String.IsNullOrEmpty(licenseString))
					return new() { Result = LicensingAPI_Logic.Enums.RegisterVisitResponseEnum.LICENSESTRING_EMPTY };
				else
					registerResult = await mediator.Send(new LicensingAPI_Logic.Administration_Logic.Commands.RegisterVisitCommand(uid, ipString, licenseString));
			}
			catch (Exception)
			{
				// Any exception from the request counts as ERROR_WEB_REQUEST.
				registerResult = new LicensingAPI_Logic.Administration_Logic.Commands.RegisterVisitResponse()
				{ Result = LicensingAPI_Logic.Enums.RegisterVisitResponseEnum.ERROR_WEB_REQUEST };
			}
			// The file is deleted only for a server answer other than Valid; network failures keep
			// it, so an offline machine does not lose its license.
			if ((registerResult.Result != LicensingAPI_Logic.Enums.RegisterVisitResponseEnum.Valid
				&& registerResult.Result != LicensingAPI_Logic.Enums.RegisterVisitResponseEnum.ERROR_WEB_REQUEST)
				&& removeLicenseIfNotCheckedProperily)
			{
				var lic_Path = Program.GetLicenseFilePath();
				if (System.IO.File.Exists(lic_Path))
					File.Delete(lic_Path);
			}
			return registerResult;
		}

		/// <summary>
		/// Uses the same URL, argument 1 and API key as RegisterVisit.
		/// </summary>
		public static IMediator Get_WebAPI_Mediator()
		{
			return LicensingAPI_WebClient.CommonMethods.Get_WebAPI_Mediator(Program.GetObriBexLicense_API_URL(), 1, Program.GetObriBexLicense_API_KEY());
		}
	}
}
