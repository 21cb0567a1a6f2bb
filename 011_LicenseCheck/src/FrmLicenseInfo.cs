/*
 * Shows a borderless license dialog with an about header at the top and, beneath it, either a
 * license details panel or a no-license activation panel. SetLicense reads the license file,
 * checks its signature, application name, application id and offline lease, renews an expired
 * lease through RegisterVisit when allowed and rewrites the file, then picks a panel and records
 * status and message. Visibility changes of either panel go through one handler that sets the form
 * height. Removing the local license clears saved state and ends the app, and the cancel and
 * status events let callers react.
 */
using DevExpress.XtraEditors;
using LicenseCheckHelper;
using Licensing_Helper;
using LicensingAPI_Logic.Administration_Logic.Commands;
using LicensingAPI_Logic.Enums;
using LicensingAPI_WebClient;
using ZalraVia.Conversions;
using PeldeRex;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LicenseCheck
{
	public class FrmLicenseInfo : XtraForm
	{
		public event EventHandler _CancelClicked;
		public event EventHandler _StatusChanged;
		/// <summary>
		/// True while a bottom panel is shown; while false, a click anywhere on the form closes it.
		/// </summary>
		private bool expanded = false;
		private string assemblyApplicationName;
		private bool closeOnActivated = false;
		public bool _CloseOnClick { get; set; }
		private readonly Icon windowIcon;
		public LicenseStatus _LicenseStatus { get; set; }
		public bool LocalLicenseRemoved { get; private set; }
		public string _LicenseStateMsg { get; set; } = "";
		/// <summary>
		/// Heights in pixels: the header alone is 240; details add 250, or whatever _SetLicense
		/// returns; the no-license panel adds 450, so 240 + 450 = 690.
		/// </summary>
		private int suggestedLicenseInfoHeight = 250;
		private int collapsedHeight = 240;
		private int noLicenseHeight = 450;
		private string licenseFilePath = "";

		private System.ComponentModel.IContainer components = null;
		private ucNoLicense ucNoLicense1;
		private ucAbout ucAbout1;
		private ucLicenseInfo ucLicenseInfo1;

		/// <param name="_assemblyApplicationName"> This parameter is used if the application has a different name from the actual product, like in the XML or other APIs.</param>
		public FrmLicenseInfo(int _appId, ILicenseVerifierToken token, string _assemblyApplicationName, bool _closeOnActivated)
		{
			// Must run first, because every following line wires up controls that it creates.
			InitializeComponent();
			windowIcon = CreateWindowIcon(Properties.Resources.logo_png);
			ApplyWindowIcon();
			// The form owns the cloned icon, so the icon is released together with the form.
			Disposed += (_, _) => windowIcon.Dispose();
			ucAbout1._ExpandClicked += (object sender, EventArgs e) =>
			{
				expanded = true;
				UcNoLicense1_VisibleChanged(sender, e);
			};
			ucAbout1._CollapsClicked += (object sender, EventArgs e) =>
			{
				expanded = false;
				UcNoLicense1_VisibleChanged(sender, e);
			};
			licenseFilePath = Program.GetLicenseFilePath();
			ucNoLicense1.VisibleChanged += UcNoLicense1_VisibleChanged;
			ucLicenseInfo1.VisibleChanged += UcNoLicense1_VisibleChanged;
			// Both panels start hidden, and SetLicense later shows one of them.
			ucLicenseInfo1.Visible = false;
			ucNoLicense1.Visible = false;
			closeOnActivated = _closeOnActivated;
			assemblyApplicationName = _assemblyApplicationName;
			ucAbout1._AssemblyApplicationName = assemblyApplicationName;
			ucNoLicense1._AssemblyApplicationName = assemblyApplicationName;
			ucNoLicense1._LicenseFilePath = licenseFilePath;
			ucNoLicense1._ApplicationId = _appId;
			ucNoLicense1._LicenseToken = token;
			ucAbout1._CloseClicked += Ctrl_Click;
			Click += Ctrl_Click;
			ucNoLicense1._CancelClicked += FrmLicenseInfo__CancelClicked;
			ucLicenseInfo1._CancelClicked += FrmLicenseInfo__CancelClicked;
			ucLicenseInfo1._RefreshLicenseClicked += UcLicenseInfo1__RefreshLicenseClicked;
			ucLicenseInfo1._RemoveLocalLicenseClicked += UcLicenseInfo1__RemoveLocalLicenseClicked;
			// After a successful activation the form switches to the details panel and takes the
			// new height only when a license object came back; it then records the status, raises
			// _StatusChanged and closes if asked to.
			ucNoLicense1._ActivationProcessEnded_Successfully += (sender, e) =>
			{
				ucLicenseInfo1.Visible = true;
				ucNoLicense1.Visible = false;
				if (e.License != null)
					suggestedLicenseInfoHeight = ucLicenseInfo1._SetLicense(e.License);
				_LicenseStatus = e.Status;
				_LicenseStateMsg = e.Message;
				_StatusChanged?.Invoke(sender, e);
				if (closeOnActivated)
					Close();
			};
			// The header's static texts are filled only when a token is present.
			if (token != null)
				ucAbout1.SetStaticValues(token.StaticVariables.COPYRIGHT_TEXT, token.StaticVariables.SUPPORT_EMAIL_ADDRESS, token.StaticVariables.EXTRA_INFORMATION, token.StaticVariables.APPLICATION_ID, assemblyApplicationName);
			FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Glow;
		}

		/// <summary>
		/// GetHicon creates a native handle that the Icon does not own; the clone keeps a managed
		/// copy, and the handle is destroyed in every case on Windows.
		/// </summary>
		private static Icon CreateWindowIcon(Bitmap logo)
		{
			var iconHandle = logo.GetHicon();
			try
			{
				using var icon = Icon.FromHandle(iconHandle);
				return (Icon)icon.Clone();
			}
			finally
			{
				// Mono has no DestroyIcon: its GetHicon handle is not a native icon to free.
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
					DestroyIcon(iconHandle);
			}
		}

		internal void ApplyWindowIcon()
		{
			Icon = windowIcon;
			IconOptions.Icon = windowIcon;
		}

		/// <summary>
		/// The expand/collapse button shows only with the details panel; the no-license panel
		/// always gets the full height and forces expanded to true. Example: details visible but
		/// not expanded gives 240.
		/// </summary>
		private void UcNoLicense1_VisibleChanged(object sender, EventArgs e)
		{
			ucAbout1._ExpandCollapsVisible = ucLicenseInfo1.Visible;
			if ((ucLicenseInfo1.Visible && expanded) || ucNoLicense1.Visible)
			{
				if (ucLicenseInfo1.Visible)
					Height = collapsedHeight + suggestedLicenseInfoHeight;
				else if (ucNoLicense1.Visible)
					Height = collapsedHeight + noLicenseHeight;
				expanded = true;
			}
			else
			{
				Height = collapsedHeight;
				ucAbout1.Height = Height;
			}
			ucAbout1._Expanded = expanded;
			CenterToScreen();
		}

		private void UcLicenseInfo1__RefreshLicenseClicked(object sender, EventArgs e)
		{
			// Shows the no-license panel with an update message, and its visibility change resizes
			// the form.
			ucNoLicense1._LicenseState = Properties.Resources.FrmLicenseInfo_LicenseUpdate;
			ucLicenseInfo1.Visible = false;
			ucNoLicense1.Visible = true;
		}

		private void UcLicenseInfo1__RemoveLocalLicenseClicked(object sender, EventArgs e)
		{
			// Anything but Yes leaves everything as it was; a failed removal shows the exception
			// message and keeps the form open.
			if (MyMessageBox.ShowWarningQuestion(Properties.Resources.FrmLicenseInfo_RemoveLocalLicenseConfirmation) != DialogResult.Yes)
				return;

			try
			{
				CommonMethods.RemoveLocalLicenseState(licenseFilePath, ConfigKeys.GetConfigPath_ProgramData());
			}
			catch (Exception ex)
			{
				MyMessageBox.ShowError(string.Format(Properties.Resources.FrmLicenseInfo_RemoveLocalLicenseFailed, ex.Message));
				return;
			}

			// Set before Close so that CheckLicense sees the removal when ShowDialog returns.
			LocalLicenseRemoved = true;
			_LicenseStatus = LicenseStatus.LicenseNotValid;
			_LicenseStateMsg = Properties.Resources.FrmLicenseInfo_LocalLicenseRemoved;
			Close();
			CommonMethods.ExitAfterLocalLicenseRemoval();
		}

		private void FrmLicenseInfo__CancelClicked(object sender, EventArgs e)
		{
			// Subscribers hear the cancel before the form closes.
			_CancelClicked?.Invoke(this, e);
			Close();
		}

		public async Task<CheckedLicense<T>> SetLicense<T>(bool allowedToRegisterVisit) where T : LicenseEntity, new()
		{
			// This instance is used only for the token and is replaced by the parsed license.
			var lic = new T();
			lic.AppName1 = assemblyApplicationName;
			var token = lic.GetVerifierToken();
			string licValidation = string.Empty;
			LicenseStatus status = LicenseStatus.LicenseNotValid;
			ucNoLicense1._AllowedToRegisterVisit = allowedToRegisterVisit;
			if (File.Exists(licenseFilePath))
			{
				// The parser returns status and text through out parameters; empty text falls back
				// to the default details message.
				lic = LicenseHandler.ParseLicenseFromBASE64String<T>(File.ReadAllText(licenseFilePath), token.RsaPublicKeyString, out status, out licValidation);
				ucLicenseInfo1._LicenseState = String.IsNullOrEmpty(licValidation) ? Properties.Resources.ucLicenseInfo_LicneseInfo : licValidation;
				// A null parse result has a null name, which differs from any non-null application
				// name.
				if (assemblyApplicationName != lic?.AppName1)
					status = LicenseStatus.LicenseNotValid;
				// An id of 0 or less means the license is not bound to an application. Example:
				// license id 9 on a form with id 7 is invalid, while id 7 passes.
				if (lic?.ApplicationId > 0 && lic.ApplicationId != ucNoLicense1._ApplicationId)
					status = LicenseStatus.LicenseNotValid;
				if (status == LicenseStatus.Valid || status == LicenseStatus.Trial)
				{
					// A lapsed lease is renewed only when visits are allowed, and the removal flag
					// is true, so a server rejection also deletes the file.
					if (lic?.EnforceOfflineLease == true && !CommonMethods.LastVisitStillValid(lic))
					{
						if (allowedToRegisterVisit)
						{
							var existingLicenseString = File.ReadAllText(licenseFilePath).Trim();
							var registerResult = await CommonMethods.RegisterVisit(assemblyApplicationName, existingLicenseString, true);
							if (registerResult.Result == RegisterVisitResponseEnum.Valid
								&& !string.IsNullOrWhiteSpace(registerResult.LicenseString))
							{
								var refreshedLic = LicenseHandler.ParseLicenseFromBASE64String<T>(
									registerResult.LicenseString,
									token.RsaPublicKeyString,
									out LicenseStatus refreshedStatus,
									out string refreshedValidation);
								// The renewed string replaces the file only if it parses as Valid
								// or Trial, its lease holds, and its id is 0 or matches; any other
								// outcome marks the license LicenseNotValidAnymore.
								if (refreshedLic != null
									&& (refreshedStatus == LicenseStatus.Valid || refreshedStatus == LicenseStatus.Trial)
									&& CommonMethods.LastVisitStillValid(refreshedLic)
									&& (refreshedLic.ApplicationId == 0 || refreshedLic.ApplicationId == ucNoLicense1._ApplicationId))
								{
									File.WriteAllText(licenseFilePath, registerResult.LicenseString.Trim());
									lic = refreshedLic;
									status = refreshedStatus;
									licValidation = refreshedValidation;
								}
								else
								{
									status = LicenseStatus.LicenseNotValidAnymore;
									licValidation = Properties.Resources.FrmLicenseInfo_LicenseNoLongerValid;
								}
							}
							else
							{
								status = LicenseStatus.LicenseNotValidAnymore;
								licValidation = Properties.Resources.FrmLicenseInfo_LicenseNoLongerValid;
							}
						}
						else
						{
							status = LicenseStatus.LicenseNotValidAnymore;
							licValidation = Properties.Resources.FrmLicenseInfo_LicenseNoLongerValid;
						}
					}
				}
			}
			else
			{
				status = LicenseStatus.LicenseNotValid;
				licValidation = Properties.Resources.FrmLicenseInfo_LicenseNotValid;
			}
			// Valid and Trial return here without activating the parent form; Expired swaps in its
			// own message, and every other status shows the no-license panel.
			switch (status)
			{
				case LicenseStatus.Valid:
				case LicenseStatus.Trial:
					ucLicenseInfo1.Visible = true;
					suggestedLicenseInfoHeight = ucLicenseInfo1._SetLicense(lic);
					ucNoLicense1.Visible = false;
					_LicenseStateMsg = licValidation;
					_LicenseStatus = status;
					return new CheckedLicense<T>(lic, status, licValidation);
				case LicenseStatus.LicenseExpired:
					licValidation = Properties.Resources.FrmLicenseInfo_LicenseExpired;
					ucLicenseInfo1.Visible = false;
					ucNoLicense1.Visible = true;
					break;
				default:
					ucLicenseInfo1.Visible = false;
					ucNoLicense1.Visible = true;
					break;
			}
			_LicenseStateMsg = licValidation;
			_LicenseStatus = status;
			ParentForm?.Activate();
			return new CheckedLicense<T>(lic, status, licValidation);
		}

		private void Ctrl_Click(object sender, EventArgs e)
		{
			// An expanded form ignores clicks unless _CloseOnClick is set.
			if (_CloseOnClick || expanded == false)
				Close();
		}

		private void FrmAbout_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (_CloseOnClick)
				Close();
		}

		/// <summary>
		/// Frees the handle made by GetHicon in CreateWindowIcon on Windows.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr handle);

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// ucAbout1 is added last, so it docks first at the top, and the two Fill panels share the
		/// area below it.
		/// </summary>
		private void InitializeComponent()
		{
			this.ucNoLicense1 = new ucNoLicense();
			this.ucAbout1 = new ucAbout();
			this.ucLicenseInfo1 = new ucLicenseInfo();
			this.SuspendLayout();
			// 
			// ucNoLicense1
			// 
			this.ucNoLicense1._AllowedToAddDeviceToLicense = true;
			this.ucNoLicense1._AllowedToRegisterVisit = true;
			this.ucNoLicense1._AllowedToRemoveDeviceFromLicense = true;
			this.ucNoLicense1._ApplicationId = 0;
			this.ucNoLicense1._AssemblyApplicationName = "";
			this.ucNoLicense1._LicenseToken = null;
			this.ucNoLicense1.Appearance.BackColor = System.Drawing.Color.FromArgb(47, 47, 47);
			this.ucNoLicense1.Appearance.Options.UseBackColor = true;
			this.ucNoLicense1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucNoLicense1.Location = new System.Drawing.Point(0, 200);
			this.ucNoLicense1.Name = "ucNoLicense1";
			this.ucNoLicense1.Size = new System.Drawing.Size(520, 286);
			this.ucNoLicense1.TabIndex = 29;
			// 
			// ucAbout1
			// 
			this.ucAbout1._AssemblyApplicationName = "Application Name";
			this.ucAbout1._ExpandCollapsVisible = true;
			this.ucAbout1.Appearance.BackColor = System.Drawing.Color.FromArgb(47, 47, 47);
			this.ucAbout1.Appearance.BorderColor = System.Drawing.Color.White;
			this.ucAbout1.Appearance.ForeColor = System.Drawing.Color.DimGray;
			this.ucAbout1.Appearance.Options.UseBackColor = true;
			this.ucAbout1.Appearance.Options.UseBorderColor = true;
			this.ucAbout1.Appearance.Options.UseForeColor = true;
			this.ucAbout1.Dock = System.Windows.Forms.DockStyle.Top;
			this.ucAbout1.Location = new System.Drawing.Point(0, 0);
			this.ucAbout1.Name = "ucAbout1";
			this.ucAbout1.Size = new System.Drawing.Size(520, 200);
			this.ucAbout1.TabIndex = 30;
			// 
			// ucLicenseInfo1
			// 
			this.ucLicenseInfo1._ApplicationName = "";
			this.ucLicenseInfo1.Appearance.BackColor = System.Drawing.Color.FromArgb(47, 47, 47);
			this.ucLicenseInfo1.Appearance.Options.UseBackColor = true;
			this.ucLicenseInfo1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucLicenseInfo1.Location = new System.Drawing.Point(0, 200);
			this.ucLicenseInfo1.Name = "ucLicenseInfo1";
			this.ucLicenseInfo1.Size = new System.Drawing.Size(520, 286);
			this.ucLicenseInfo1.TabIndex = 31;
			// 
			// FrmLicenseInfo
			// 
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(47, 47, 47);
			this.Appearance.BorderColor = System.Drawing.Color.White;
			this.Appearance.ForeColor = System.Drawing.Color.DimGray;
			this.Appearance.Options.UseBackColor = true;
			this.Appearance.Options.UseBorderColor = true;
			this.Appearance.Options.UseForeColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(520, 486);
			this.Controls.Add(this.ucLicenseInfo1);
			this.Controls.Add(this.ucNoLicense1);
			this.Controls.Add(this.ucAbout1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrmLicenseInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmAbout_KeyPress);
			this.ResumeLayout(false);
		}
	}
}
