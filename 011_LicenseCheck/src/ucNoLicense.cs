/*
 * Lets the user activate a license in one of three ways: online with a username and password, from
 * a license file, or from a pasted license string. Each OK handler first checks its inputs, then
 * raises _ActivationProcessStarted to show the progress overlay, and then passes a license string
 * to PushLicenseStringToSystem_By_ComGoOffline. That method parses the string, may renew the last
 * visit, writes the license file and raises the successful or unsuccessful ended event. Both ended
 * events forward to _ActivationProcessEnded, which hides the overlay and shows the result message.
 * The online path adds a server query, a device registration step and saved credentials.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using LicenseCheck.UserControls;
using LicensingAPI_Logic.Administration_Logic.Commands;
using LicensingAPI_Logic.Administration_Logic.Dto;
using LicensingAPI_Logic.Administration_Logic.Queries;
using LicensingAPI_Logic.Enums;
using Licensing_Helper;
using LicenseCheckHelper;
using MediatR;
using RhoAppSettingsManagement.Logic;
using RhoComputerRoutines;
using ZalraVia.EncryptionHelper;
using PeldeRex;
using PeldeRex.Frames;
using static DevExpress.Utils.Svg.CommonSvgImages;
namespace LicenseCheck
{
    public partial class ucNoLicense : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Path of the license file that a successful activation writes, replacing any existing
        /// file. It is set from outside and is also read to choose between Submitted and
        /// OverwriteLicense.
        /// </summary>
        internal string _LicenseFilePath;
        /// <summary>
        /// Reads and writes the text of the header label directly, so callers can show a state such
        /// as expired or not found without reaching the control.
        /// </summary>
        internal string _LicenseState { get => lLicenseState.Text; set => lLicenseState.Text = value; }
        public int _ApplicationId { get; set; }
        public string _AssemblyApplicationName { get; set; } = "";
        /// <summary>
        /// Parses every license string this control handles. It must be set before any OK button is
        /// used, because the push method calls it with no null check.
        /// </summary>
        public ILicenseVerifierToken _LicenseToken { get; set; }
        public bool _AllowedToRegisterVisit { get; set; } = true;
        public bool _AllowedToAddDeviceToLicense { get; set; } = true;
        public bool _AllowedToRemoveDeviceFromLicense { get; set; } = true;
        public string webAPI_Url;
        /// <summary>
        /// The timer hides the "UID copied" label after its interval. headerHeight is 46 because
        /// the header is the 3-pixel line, the 40-pixel state label and the second 3-pixel line,
        /// all docked to the top (3 + 40 + 3).
        /// </summary>
        private System.Windows.Forms.Timer timer = new(); private int headerHeight = 46;
        /// <summary>
        /// The ended events form a chain. The constructor makes both the successful and the
        /// unsuccessful event forward to _ActivationProcessEnded, so the overlay is hidden
        /// whichever event a code path raises.
        /// </summary>
        public event EventHandler _ActivationProcessStarted;
        public event ActivationProcessEndedEventHandler _ActivationProcessEnded_Successfully;
        public event ActivationProcessEndedEventHandler _ActivationProcessEnded_Unsuccessfully;
        public event ActivationProcessEndedEventHandler _ActivationProcessEnded;
        public event EventHandler _CancelClicked;
        /// <summary>
        /// Wires the progress overlay, the event chain, the clipboard label timer and the choice of
        /// activation mode. If no API URL is configured, the control starts in license file mode
        /// with online activation turned off.
        /// </summary>
        public ucNoLicense()
        {
            InitializeComponent();
            tGUID.Visible = false;
            progressPanel1.ContentAlignment = ContentAlignment.MiddleCenter;
            progressPanel1.BackColor = Color.FromArgb(10, System.Drawing.Color.White);
            VisibleChanged += new EventHandler((object sender, EventArgs e) =>
            {
                if (Visible)
                    tUsername.Focus();
            });
            progressPanel1.Hide();
            // The label stays visible for 3000 ms, which is 3 seconds, after each UID copy.
            timer.Interval = 3000;
            progressPanel1.Parent = (Control)this;
            timer.Tick += new EventHandler((object sender, EventArgs e) =>
            {
                // After the timer interval, hide the label and stop the timer.
                lUIDCopied.Visible = false;
                timer.Stop();
            });
            RhoComputerRoutines.HardwareInfo.GetComputerName_JustClient(PeldeRex.CommonMethods.IsTerminalServerSession());
            // The overlay covers everything below the header and stops 30 pixels above the bottom.
            // With the designer height of 450, its height is 450 - 46 - 30 = 374, which leaves the
            // header and the bottom strip uncovered.
            _ActivationProcessStarted += new EventHandler((object sender, EventArgs e) =>
            {
                progressPanel1.Size = Size;
                progressPanel1.Location = new Point(0, headerHeight);
                progressPanel1.Height = Height - headerHeight - 30;
                progressPanel1.BringToFront();
                progressPanel1.Show();
            });
            // Each path raises either the successful or the unsuccessful event, and these two
            // handlers send both on to the common ended event. Hiding the overlay therefore
            // happens in one place.
            _ActivationProcessEnded_Successfully += new ActivationProcessEndedEventHandler((object sender, ActivationProcessEndedEventArgs e) =>
            {
                _ActivationProcessEnded?.Invoke(sender, e);
            });
            _ActivationProcessEnded_Unsuccessfully += new ActivationProcessEndedEventHandler((object sender, ActivationProcessEndedEventArgs e) =>
            {
                _ActivationProcessEnded?.Invoke(sender, e);
            });
            _ActivationProcessEnded += new ActivationProcessEndedEventHandler((object sender, ActivationProcessEndedEventArgs e) =>
            {
                progressPanel1.Hide();

                // An activation type of None means the caller wants no message box. Any other type
                // shows a message: information for Submitted or OverwriteLicense, and an error for
                // every other status.
                if (e.LicenseActivationTypeId != LicenseActivationType.None)
                {
                    if (e.Status == LicenseStatus.Submitted || e.Status == LicenseStatus.OverwriteLicense)
                        MyMessageBox.ShowInformation(GetLicenseActivationMessage(e.Status, e.Message));
                    else
                        MyMessageBox.ShowError(GetLicenseActivationMessage(e.Status, e.Message));
                }
            });

            // With an empty URL, online activation can't be chosen. The handler is called by hand
            // with rdLicenseFile as sender so that colours, read-only states and OK buttons match
            // file mode from the start.
            webAPI_Url = Program.GetObriBexLicense_API_URL();
            if (string.IsNullOrEmpty(webAPI_Url))
            {
                rdOnline.Enabled = false;
                rdLicenseFile.Checked = true;
                rd_CheckedChanged(rdLicenseFile, EventArgs.Empty);
            }
            // The designer already wires Click. These Enter handlers also switch the activation
            // mode when an editor gets focus from the keyboard, so tabbing into a field selects
            // its mode the same way a click does.
            tFilePath.Enter += new EventHandler(tFilePath_Click);
            tLicenseString.Enter += new EventHandler(tLicenseString_Click);
            tUsername.Enter += new EventHandler(tUsername_Click);
            tPassword.Enter += new EventHandler(tUsername_Click);
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Now the window handle exists → safe to set icon
            if (this.FindForm() is FrmLicenseInfo parentFrm)
            {
                // FindForm returns null until the control is placed on a form, and it also returns
                // a form of another type when the host is not FrmLicenseInfo. In both cases no
                // icon is applied.
                parentFrm.ApplyWindowIcon();
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            // Saved credentials are loaded before base.OnLoad runs, so Load handlers already see
            // the filled fields. A missing key only sets an empty username.
            tUsername.Text = AppSettingsManager.GetValue(ConfigKeys.GetConfigPath_ProgramData(), "SavedUsername");
            string saved_password = AppSettingsManager.GetValue(ConfigKeys.GetConfigPath_ProgramData(), "SavedPassword");
            // The remember box is ticked only when a saved password exists. Having only a saved
            // username leaves it unticked.
            if (!string.IsNullOrEmpty(saved_password))
            {
                tPassword.Text = UnprotectSavedPassword(saved_password);
                cRemember.Checked = true;
            }
            base.OnLoad(e);
        }
        /// <summary>
        /// Converts the password to UTF-8, encrypts it with Windows DPAPI for the current user and
        /// stores it as Base64. Only the same Windows user on this machine can unprotect the value,
        /// and UnprotectSavedPassword reverses these steps in the opposite order.
        /// </summary>
        private static string ProtectSavedPassword(string password)
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(password);
            byte[] protectedData = System.Security.Cryptography.ProtectedData.Protect(data, null, System.Security.Cryptography.DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(protectedData);
        }
        /// <summary>
        /// A value that is not valid Base64 raises FormatException. A value that DPAPI can't
        /// unprotect, for example one protected by another user, raises CryptographicException.
        /// Both fall back to the Decode extension, and any other exception propagates to OnLoad.
        /// </summary>
        private static string UnprotectSavedPassword(string storedPassword)
        {
            try
            {
                byte[] protectedData = Convert.FromBase64String(storedPassword);
                byte[] data = System.Security.Cryptography.ProtectedData.Unprotect(protectedData, null, System.Security.Cryptography.DataProtectionScope.CurrentUser);
                return System.Text.Encoding.UTF8.GetString(data);
            }
            catch (Exception ex) when (ex is FormatException || ex is System.Security.Cryptography.CryptographicException)
            {
                // Values stored by earlier versions use the previous encoding.
                return storedPassword.Decode();
            }
        }
        /// <summary>
        /// Online activation works in steps: validate the inputs, query the license server, push a
        /// valid license string, hand the response to OnlineLicenseProcessEnded for messages and
        /// device registration, record the last verify date, and finally save or clear the
        /// credentials.
        /// </summary>
        private async void comGo_Online_Click(object sender, EventArgs e)
        {
            if (!IsValidToGo_Online())
                return;

            // The constructor always subscribes a handler to this event, so calling Invoke without
            // a null check shows the overlay.
            _ActivationProcessStarted.Invoke(this, EventArgs.Empty);

            string username = tUsername.Text;
            string password = tPassword.Text;
            // The UID is built from _AssemblyApplicationName. The copy button and the device
            // registration use the same call, so all three send the same identifier for this
            // installation.
            string uid = LicenseHandler.GenerateUID(_AssemblyApplicationName);
            string ip = await HardwareInfo.GetIPAddressAsync();
            // An empty address, or one starting with "error" in any letter case, is sent as
            // "unknown". For example, "Error: timeout" becomes "unknown".
            if (string.IsNullOrEmpty(ip) || ip.ToLower().StartsWith("error")) ip = "unknown";
            GetLicenseResponse response = null;
            PushLicenseToSystemResut pushLicenseResult = null;
            LicenseEntity lic = null;
            string msg = "";
            try
            {
                // The API version 1 and the configured API key are passed to get the mediator.
                // Network, timeout and response-format failures all arrive at the catch block
                // below.
                response = await LicensingAPI_WebClient.CommonMethods.Get_WebAPI_Mediator(webAPI_Url, 1, Program.GetObriBexLicense_API_KEY()).Send(new GetLicenseQuery(_ApplicationId, username, password, uid, ip));
                // Online pushes pass checkLastVisit false, because the string has just come from
                // the server. A response that is not valid raises the unsuccessful event here,
                // with the mapped server message and the status Invalid.
                if (response.FinalValidation == LicenseValidationEnum.Valid)
                    pushLicenseResult = await PushLicenseStringToSystem_By_ComGoOffline(response.LicenseString, LicenseActivationType.Online, false);
                else
                    _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = GetMessage(response), Status = LicenseStatus.Invalid, License = lic, LicenseActivationTypeId = LicenseActivationType.Online });
            }
            catch (Exception ex)
            {
                MyMessageBox.ShowError(GetOnlineActivationErrorMessage(ex));
                // msg is still empty at this point, so the event message is a newline followed by
                // the exception text. The status is Empty unless a push had already finished
                // before the failure.
                _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = msg + Environment.NewLine + ex.Message, Status = pushLicenseResult == null ? LicenseStatus.Empty : pushLicenseResult.LicenseStringStatus, License = lic, LicenseActivationTypeId = LicenseActivationType.Online });
                if (response != null) response.ErrorCatched = true;
            }

            if (response != null)
            {
                // If the server called the license valid but the local push did not submit or
                // overwrite the file, the response is flagged before it is handed on.
                if (pushLicenseResult != null && response.FinalValidation == LicenseValidationEnum.Valid)
                    if (pushLicenseResult.LicenseStringStatus != LicenseStatus.Submitted && pushLicenseResult.LicenseStringStatus != LicenseStatus.OverwriteLicense)
                        response.LicenseStringValidationFailed = true;

                // This runs for every response that was received, whether valid, invalid or
                // followed by an exception. A null response, meaning the query itself threw, skips
                // it.
                await OnlineLicenseProcessEnded(response);
            }

            //Save Last Verify Date
            if (response?.FinalValidation == LicenseValidationEnum.Valid)
            {
                // "LV" holds the current local time as a string, passed through the Encode
                // extension. It is written only when the server reply was valid, even if the local
                // push then failed.
                AppSettingsManager.UpdateAppSettings(
                    ConfigKeys.GetConfigPath_ProgramData(),
                    "LV",  //LastVisit
                    DateTime.Now.ToString().Encode()
                );
            }

            // Credentials are saved or removed after every attempt that passed validation,
            // whatever the outcome. Unticking the box removes both keys, so the next load starts
            // with empty fields.
            if (cRemember.Checked)
            {
                AppSettingsManager.UpdateAppSettings(
                    ConfigKeys.GetConfigPath_ProgramData(),
                    "SavedUsername", // Key for your username
                      tUsername.Text
                );
                AppSettingsManager.UpdateAppSettings(
                    ConfigKeys.GetConfigPath_ProgramData(),
                    "SavedPassword",
                    ProtectSavedPassword(tPassword.Text)
                );
            }
            else
            {
                AppSettingsManager.RemoveKey(
                    ConfigKeys.GetConfigPath_ProgramData(),
                    "SavedUsername"
                );
                AppSettingsManager.RemoveKey(
                    ConfigKeys.GetConfigPath_ProgramData(),
                    "SavedPassword"
                );
            }
        }

        /// <summary>
        /// Maps an exception from an online request to user text. The order of checks matters:
        /// timeouts surface as TaskCanceledException, parse failures as JsonException or
        /// NotSupportedException, and only HttpRequestException carries a status code.
        /// </summary>
        private static string GetOnlineActivationErrorMessage(Exception exception)
        {
            if (exception is TaskCanceledException)
                return "The licensing server did not respond within the allowed time. Please try again.";

            if (exception is JsonException || exception is NotSupportedException)
                return "The licensing server returned an unsupported response. Please contact ObriBex support.";

            if (exception is HttpRequestException httpException)
            {
                // StatusCode is null when no HTTP response arrived at all, such as a refused
                // connection or a DNS failure. That case gets the "can't connect" resource text.
                if (!httpException.StatusCode.HasValue)
                    return Properties.Resources.ucNoLicense_CanNotConnectToServer;

                HttpStatusCode statusCode = httpException.StatusCode.Value;
                // Every 5xx code is handled before the switch, so the switch sees only codes below
                // 500. For example, 503 gives "internal error (503)".
                if ((int)statusCode >= 500)
                    return $"The licensing server reported an internal error ({(int)statusCode}). Please contact ObriBex support.";

                switch (statusCode)
                {
                    case HttpStatusCode.Unauthorized:
                    case HttpStatusCode.Forbidden:
                        return "The licensing server rejected the configured application key. Please contact ObriBex support.";
                    case HttpStatusCode.NotFound:
                    case HttpStatusCode.MethodNotAllowed:
                        return "The configured licensing endpoint is not available. Please contact ObriBex support.";
                    // 429 is matched by number. A code with no case of its own, such as 400, falls
                    // to the default and reads "(400 BadRequest)".
                    case (HttpStatusCode)429: // TooManyRequests, not named on .NET Framework
                        return "Too many licensing requests were sent. Please wait a moment and try again.";
                    default:
                        return $"The licensing request failed ({(int)statusCode} {statusCode}).";
                }
            }

            // Exceptions of any other type fall through to their raw message.
            return "The licensing request could not be completed: " + exception.Message;
        }

        private async void comGo_LicenseFile_Click(object? sender, EventArgs e)
        {
            if (!IsValidToGo_LicenseFile())
                return;

            _ActivationProcessStarted.Invoke(this, EventArgs.Empty);

            try
            {
                // The file is read as text and pushed as a license string. Failures while reading,
                // and exceptions thrown inside the push, end in the catch below with status
                // Invalid.
                string licenseString = await File.ReadAllTextAsync(tFilePath.Text);
                await PushLicenseStringToSystem_By_ComGoOffline(licenseString, LicenseActivationType.LicenseFile);
            }
            catch (Exception ex)
            {
                _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = "The selected license file could not be read: " + ex.Message, Status = LicenseStatus.Invalid, LicenseActivationTypeId = LicenseActivationType.LicenseFile });
            }
        }
        /// <summary>
        /// Unlike the file handler, this handler has no catch around the push.
        /// </summary>
        private async void comGo_LicenseString_Click(object sender, EventArgs e)
        {
            if (!IsValidToGo_LicenseString())
                return;

            _ActivationProcessStarted.Invoke(this, EventArgs.Empty);

            await PushLicenseStringToSystem_By_ComGoOffline(tLicenseString.Text, LicenseActivationType.LicenseString);
        }
        /// <summary>
        /// Clears validation marks, copies the UID and shows the confirmation label. Restarting the
        /// timer on each click means the label stays for a full 3 seconds after the last click.
        /// </summary>
        private void comCopyUID_Click(object sender, EventArgs e)
        {
            validatorComponent1._ClearErrors();
            // Put the UID into the clipboard.
            System.Windows.Forms.Clipboard.SetText(LicenseHandler.GenerateUID(_AssemblyApplicationName));
            lUIDCopied.Visible = true;
            timer.Start();
        }
        /// <summary>
        /// The control does nothing itself on cancel. The host decides what cancel means through
        /// _CancelClicked.
        /// </summary>
        private void comCancel_Click(object sender, EventArgs e)
        {
            _CancelClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The Enabled check keeps a disabled mode from being selected by clicking its editor.
        /// Setting Checked already raises CheckedChanged for the radio buttons, and the direct call
        /// then runs the same styling again with the editor as sender.
        /// </summary>
        private void tFilePath_Click(object sender, EventArgs e)
        {
            // Switch to the file license activation method when one of its controls is clicked.
            if (!rdLicenseFile.Checked && rdLicenseFile.Enabled)
            {
                rdLicenseFile.Checked = true;
                // When the sender is an editor rather than a radio button, no branch in
                // rd_CheckedChanged matches, so only the validation reset and the styling run.
                rd_CheckedChanged(sender, e);
            }
        }
        private void tLicenseString_Click(object sender, EventArgs e)
        {
            // Switch to the license string activation method when one of its controls is clicked.
            if (!rdLicenseString.Checked && rdLicenseString.Enabled)
            {
                rdLicenseString.Checked = true;
                rd_CheckedChanged(sender, e);
            }
        }
        /// <summary>
        /// Bound to Click and Enter of both the username and the password editors, so either field
        /// selects online mode.
        /// </summary>
        private void tUsername_Click(object sender, EventArgs e)
        {
            // Switch to the online activation method when one of its controls is clicked.
            if (!rdOnline.Checked && rdOnline.Enabled)
            {
                rdOnline.Checked = true;
                rd_CheckedChanged(sender, e);
            }
        }
        /// <summary>
        /// Runs both for the button being unchecked and for the one being checked. Because the
        /// styling reads the current Checked values of all three buttons rather than the sender,
        /// the final state is correct after either call.
        /// </summary>
        private void rd_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing the errors first stops error marks left from the previous mode from showing
            // on editors that are about to become read-only.
            validatorComponent1._ClearErrors();
            // There's actually no need to check whether !sender.Checked because:
            /*Each time you select a different option button, the Value procedure
             * for the option button you have chosen will be invoked twice:
             * once to de-select the previously selected button, and again to
             * select the new button. */
            if (sender == rdOnline)
                OnlinePart_EditValueChanged(sender, e);
            else if (sender == rdLicenseFile)
                LicenseFilePart_EditValueChanged(sender, e);
            else if (sender == rdLicenseString)
                LicenseStringPart_EditValueChanged(sender, e);

            // Update the controls.
            rdOnline.ForeColor = rdOnline.Checked ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gray;
            // Only the selected mode's label, radio button and checkbox are drawn in WhiteSmoke.
            // The other modes are greyed out.
            rdLicenseFile.ForeColor = rdLicenseFile.Checked ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gray;
            rdLicenseString.ForeColor = rdLicenseString.Checked ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gray;
            l1.ForeColor = rdOnline.Checked ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gray;
            l2.ForeColor = rdOnline.Checked ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gray;
            l3.ForeColor = rdLicenseFile.Checked ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gray;
            cRemember.ForeColor = rdOnline.Checked ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gray;
            // Each editor is writable, and each OK button enabled, only while its mode is
            // selected. At any time exactly one OK button is active.
            tUsername.Properties.ReadOnly = !rdOnline.Checked;
            tPassword.Properties.ReadOnly = !rdOnline.Checked;
            cRemember.Properties.ReadOnly = !rdOnline.Checked;
            comGo_Online.Enabled = rdOnline.Checked;
            comGo_LicenseFile.Enabled = rdLicenseFile.Checked;
            comGo_LicenseString.Enabled = rdLicenseString.Checked;
            tFilePath.Properties.ReadOnly = !rdLicenseFile.Checked;
            tLicenseString.Properties.ReadOnly = !rdLicenseString.Checked;
        }

        /// <summary>
        /// Shows the outcome of an online query. It also offers device registration when the
        /// license is active but this device is not yet registered on it.
        /// </summary>
        private async Task OnlineLicenseProcessEnded(GetLicenseResponse e)
        {
            #region MessageBox for ERRORS
            if (e.FinalValidation != LicenseValidationEnum.Valid)
            {
                // The active-license, unregistered-device case is left out here because the device
                // registration region below handles it with its own prompts.
                if (e.LicenseRecordValidation != License_RecordStatusEnum.Active ||
                    e.DeviceLicenseRecordValidation != DeviceLicense_RecordStatusEnum.DeviceIsNotRegistered)
                    MyMessageBox.ShowError(GetMessage(e));
            }
            #endregion

            #region MessageBox for SUCCESSFURE OPERATIONS
            if (e.FinalValidation == LicenseValidationEnum.Valid)
            {
                MyMessageBox.ShowInformation(GetMessage(e));
            }
            #endregion


            #region ADD DEVICE

            // Registration is offered only when the license is active and the device is not
            // registered. Every other response ends after the messages above.
            if (e.LicenseRecordValidation == License_RecordStatusEnum.Active &&
                e.DeviceLicenseRecordValidation == DeviceLicense_RecordStatusEnum.DeviceIsNotRegistered)
            {
                // When adding devices is not allowed, the user sees an error and no server call is
                // made.
                if (!_AllowedToAddDeviceToLicense)
                {
                    MyMessageBox.ShowError(Properties.Resources.ucLicense_RegisterVisit_Message_DeviceNotRegistered_NotAllowedToAdd);
                    return;
                }

                // True when free device slots remain. For example, with MaxDeviceCount 3 and
                // UsedDevicesCount 3 this gives 0 > 0, which is false, so registering would
                // require removing a device.
                bool userWantToRegister = e.MaxDeviceCount - e.UsedDevicesCount > 0;

                // With no free slot and removal not allowed, registration is impossible. The user
                // is told the maximum count instead.
                if (!userWantToRegister && !_AllowedToRemoveDeviceFromLicense)
                {
                    MyMessageBox.ShowInformation(string.Format(Properties.Resources.ucLicense_RegisterVisit_Message_NotToRegisterDevice_MaxReached, e.MaxDeviceCount));
                    return;
                }

                if (MyMessageBox.ShowWarningQuestion(GetMessage(e)) != DialogResult.Yes)
                    return;

                GetLicenseResponse registerLicenseResult = null;
                PushLicenseToSystemResut pushLicenseResult = null;
                try
                {
                    // The first argument is true when a device must be removed to make room. The
                    // dialog receives the list of used devices to choose from.
                    ucAddDevice uc = new(!userWantToRegister, e.UsedDevices);
                    FrmUserControl frm = new FrmUserControl(null, uc);

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // Unlike the button handler, this mediator is obtained without the URL and
                        // key arguments.
                        IMediator mediator = CommonMethods.Get_WebAPI_Mediator();
                        string uid = LicenseHandler.GenerateUID(_AssemblyApplicationName);
                        // The request reuses the typed username and password and the same UID. The
                        // friendly name falls back to the device name when left empty, and
                        // DeviceLicenseIdToRemove carries the device picked in the dialog, if any.
                        registerLicenseResult = await mediator.Send(new RegisterDeviceCommand()
                        {
                            ApplicationId = _ApplicationId,
                            IpAddress = await HardwareInfo.GetIPAddressAsync(),
                            DeviceFriendlyName = string.IsNullOrEmpty(uc.FriendlyName) ? uc.DeviceName : uc.FriendlyName,
                            DeviceName = uc.DeviceName,
                            DeviceOperatingSystemEnumId = 1,
                            DeviceType = 1,
                            Password = tPassword.Text,
                            UID = uid,
                            Username = tUsername.Text,
                            DeviceLicenseIdToRemove = uc.SelectedDeviceToRemove
                        });

                        if (registerLicenseResult.FinalValidation == LicenseValidationEnum.Valid)
                        {
                            // A valid registration result goes through the same push as a normal
                            // online activation. The last verify date is stored only if the
                            // license file was then written.
                            pushLicenseResult = await PushLicenseStringToSystem_By_ComGoOffline(registerLicenseResult.LicenseString, LicenseActivationType.Online, false);

                            //Save Last Verify Date
                            if (pushLicenseResult.LicenseStringStatus == LicenseStatus.Submitted || pushLicenseResult.LicenseStringStatus == LicenseStatus.OverwriteLicense)
                            {
                                AppSettingsManager.UpdateAppSettings(
                                    ConfigKeys.GetConfigPath_ProgramData(),
                                    "LV",  //LastVisit
                                    DateTime.Now.ToString().Encode()
                                );
                            }
                        }
                        else
                        {
                            // A registration the server rejects is reported twice: once as an
                            // error box here, and once through the unsuccessful event, which shows
                            // its own message.
                            var msg = GetMessage(registerLicenseResult);
                            MyMessageBox.ShowError(msg);
                            _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = msg, Status = LicenseStatus.Invalid, LicenseActivationTypeId = LicenseActivationType.Online });
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Status Invalid is used when no push had finished. Otherwise the push
                    // result's status, message and license are carried into the event.
                    MyMessageBox.ShowError(GetOnlineActivationErrorMessage(ex));
                    _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = pushLicenseResult?.Message + Environment.NewLine + ex.Message, Status = pushLicenseResult == null ? LicenseStatus.Invalid : pushLicenseResult.LicenseStringStatus, License = pushLicenseResult?.License, LicenseActivationTypeId = LicenseActivationType.Online });
                    if (registerLicenseResult != null) registerLicenseResult.ErrorCatched = true;
                }
            }
            #endregion
        }
        /// <summary>
        /// Turns a server response into one user message. FinalValidation picks the category, and
        /// the record validation fields pick the detail within it.
        /// </summary>
        private string GetMessage(GetLicenseResponse e)
        {
            string msg;
            // Any value without its own case, including unknown nested record states, falls back
            // to the enum name from ToString, so the result is never null.
            switch (e.FinalValidation)
            {
                case LicenseValidationEnum.Valid:
                    msg = Properties.Resources.ucLicense_RegisterVisit_Message_Successful;
                    break;

                case LicenseValidationEnum.NotAuthorized:
                    msg = Properties.Resources.ucLicense_RegisterVisit_Message_NotAuthorized;
                    break;

                case LicenseValidationEnum.LicenseStringNotValid:
                    msg = Properties.Resources.ucLicense_RegisterVisit_Message_LicenseString_NotValid;
                    break;

                case LicenseValidationEnum.ErrorCatched:
                    msg = Properties.Resources.ucLicense_RegisterVisit_Message_ErrorCatched;
                    break;

                case LicenseValidationEnum.MaxDeviceReached:
                    msg = string.Format(Properties.Resources.ucLicense_RegisterVisit_Message_NotToRegisterDevice_MaxReached, e.MaxDeviceCount);
                    break;


                case LicenseValidationEnum.ClientNotValid:
                    switch (e.ClientRecordValidation)
                    {
                        case Client_RecordStatusEnum.ExistsNotActive:
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_Client_ExistsNotActive;
                            break;
                        case Client_RecordStatusEnum.NotExists:
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_Client_NotExists;
                            break;
                        default:
                            msg = e.ClientRecordValidation.ToString();
                            break;
                    }
                    break;

                case LicenseValidationEnum.DeviceNotValid:
                    switch (e.DeviceRecordValidation)
                    {
                        case Device_RecordStatusEnum.ExistsNotActive:
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_Device_ExistsNotActive;
                            break;
                        case Device_RecordStatusEnum.NotExists:
                            // A missing device gets different wording depending on whether the
                            // license itself is active.
                            if (e.LicenseRecordValidation == License_RecordStatusEnum.Active)
                            {
                                msg = Properties.Resources.ucLicense_RegisterVisit_Message_Device_NotExists_LicenseActive;
                            }
                            else msg = Properties.Resources.ucLicense_RegisterVisit_Message_Device_NotExists_LicenseNotExists;
                            break;
                        default:
                            msg = e.DeviceRecordValidation.ToString();
                            break;
                    }
                    break;

                case LicenseValidationEnum.DeviceLicenseNotValid:
                    // The DeviceIsNotRegistered case reuses the device-missing texts. Any other
                    // device-license state shows its enum name.
                    if (e.DeviceLicenseRecordValidation == DeviceLicense_RecordStatusEnum.DeviceIsNotRegistered)
                    {

                        if (e.LicenseRecordValidation == License_RecordStatusEnum.Active)
                        {
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_Device_NotExists_LicenseActive;
                        }
                        else
                        {
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_Device_NotExists_LicenseNotExists;
                        }
                    }
                    else
                    {
                        msg = e.DeviceLicenseRecordValidation.ToString();
                    }
                    break;

                case LicenseValidationEnum.LicenseNotValid:
                    switch (e.LicenseRecordValidation)
                    {
                        case License_RecordStatusEnum.ExistsNotActive:
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_License_ExistsNotActive;
                            break;
                        case License_RecordStatusEnum.ActiveExpired:
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_License_ExistsActiveExpired;
                            break;

                        case License_RecordStatusEnum.NotExists:
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_License_NotExists;
                            break;

                        case License_RecordStatusEnum.ApplicationNotExists:
                            msg = Properties.Resources.ucLicense_RegisterVisit_Message_License_ApplicationNotExists;
                            break;

                        default:
                            msg = e.LicenseRecordValidation.ToString();
                            break;
                    }
                    break;


                default:
                    msg = e.FinalValidation.ToString();
                    break;
            }

            return msg;
        }
        /// <summary>
        /// A non-blank message always wins and is trimmed, so the text from the parser takes
        /// priority over the generic text. For example, a Submitted status with an empty message
        /// gives the success resource.
        /// </summary>
        private static string GetLicenseActivationMessage(LicenseStatus status, string? message)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                return message.Trim();
            }

            // Submitted and OverwriteLicense map to the success text, and the two visit-related
            // statuses get their own texts. Every other status, including Invalid and Empty, maps
            // to "license not valid".
            return status switch
            {
                LicenseStatus.Submitted or LicenseStatus.OverwriteLicense => Properties.Resources.ucLicense_RegisterVisit_Message_Successful,
                LicenseStatus.LastVisitExpired => Properties.Resources.FrmLicenseInfo_LicenseExpired,
                LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate => Properties.Resources.FrmLicenseInfo_LicenseNoLongerValid,
                _ => Properties.Resources.FrmLicenseInfo_LicenseNotValid
            };
        }

        /// <summary>
        /// Parses the license string, renews the last visit when needed and writes the license into the license file.
        /// </summary>
        private async Task<PushLicenseToSystemResut> PushLicenseStringToSystem_By_ComGoOffline(string licenseStr, LicenseActivationType licenseActivationTypeId, bool checkLastVisit = true)
        {
            // state and msg are both overwritten by ParseLicense through their out parameters. The
            // initial value of state is only a placeholder for the declaration.
            LicenseStatus state = LicenseStatus.Empty;
            string msg;
            // A Valid or Trial result becomes OverwriteLicense when the license file already
            // exists, and Submitted otherwise. All later checks test only these two values.
            LicenseEntity lic = _LicenseToken.ParseLicense(licenseStr, out state, out msg);
            // A licence parsed as Valid or Trial is submitted, or overwrites the licence file there.
            if (state == LicenseStatus.Valid || state == LicenseStatus.Trial) state = File.Exists(_LicenseFilePath) ? LicenseStatus.OverwriteLicense : LicenseStatus.Submitted;
            // The string written to disk starts as the input string. It is replaced only when a
            // visit renewal returns a new license string.
            string effectiveLicenseStr = licenseStr;

            // An ApplicationId of 0, or a null license, skips this check. The lifted comparison on
            // null gives false. A license issued for application 7 while _ApplicationId is 3 is
            // rejected as Invalid.
            if (lic?.ApplicationId > 0 && lic.ApplicationId != _ApplicationId)
            {
                state = LicenseStatus.Invalid;
                msg = Properties.Resources.FrmLicenseInfo_LicenseNotValid;
            }

            if (state == LicenseStatus.Submitted || state == LicenseStatus.OverwriteLicense)
            {
                // The plain & evaluates LastVisitStillValid every time. Renewal is entered only
                // when the last visit has expired and checkLastVisit is true, and online callers
                // pass false.
                if (!CommonMethods.LastVisitStillValid(lic) & checkLastVisit)
                {
                    // Defaults to Yes, so with activation type None the renewal runs without
                    // asking the user.
                    DialogResult visitDialog = DialogResult.Yes;
                    if (licenseActivationTypeId != LicenseActivationType.None)
                    {
                        visitDialog = MyMessageBox.ShowWarningQuestion(Properties.Resources.ucNoLicense_MaxDaysLicenseWithoutCheckPassed);
                    }

                    if (visitDialog == DialogResult.Yes)
                    {
                        // A failed visit or an empty returned string stops the push with
                        // ServerConnectionErrorCoundNotVerifyLastVisitDate. The file is not
                        // written in that case.
                        RegisterVisitResponse visitResponse = await CommonMethods.RegisterVisit(_AssemblyApplicationName, licenseStr, false);

                        if (visitResponse.Result != RegisterVisitResponseEnum.Success || string.IsNullOrWhiteSpace(visitResponse.LicenseString))
                        {
                            string visitMessage = GetLicenseActivationMessage(LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, null);
                            _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = visitMessage, Status = LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, License = lic, LicenseActivationTypeId = licenseActivationTypeId });
                            return new PushLicenseToSystemResut { LicenseStringStatus = LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, Message = visitMessage, License = lic };
                        }

                        // The renewed string is parsed again and must pass every check the
                        // original passed: it must parse, reach Submitted or OverwriteLicense,
                        // have a last visit that is still valid, and match the application id.
                        effectiveLicenseStr = visitResponse.LicenseString.Trim();
                        lic = _LicenseToken.ParseLicense(effectiveLicenseStr, out state, out msg);
                        if (state == LicenseStatus.Valid || state == LicenseStatus.Trial) state = File.Exists(_LicenseFilePath) ? LicenseStatus.OverwriteLicense : LicenseStatus.Submitted;

                        if (lic == null || (state != LicenseStatus.Submitted && state != LicenseStatus.OverwriteLicense) || !CommonMethods.LastVisitStillValid(lic) || lic.ApplicationId > 0 && lic.ApplicationId != _ApplicationId)
                        {
                            string visitMessage = GetLicenseActivationMessage(LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, null);
                            _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = visitMessage, Status = LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, License = lic, LicenseActivationTypeId = licenseActivationTypeId });
                            return new PushLicenseToSystemResut { LicenseStringStatus = LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, Message = visitMessage, License = lic };
                        }
                    }
                    else
                    {
                        // A user who declines renewal gets the same server-connection status.
                        // Nothing is written to disk.
                        string visitMessage = GetLicenseActivationMessage(LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, null);
                        _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = visitMessage, Status = LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, License = lic, LicenseActivationTypeId = licenseActivationTypeId });
                        return new PushLicenseToSystemResut { LicenseStringStatus = LicenseStatus.ServerConnectionErrorCoundNotVerifyLastVisitDate, Message = visitMessage, License = lic };
                    }
                }

                using System.IO.StreamWriter file = new(_LicenseFilePath);
                // Constructing the StreamWriter with only a path overwrites an existing file. It
                // writes the renewed string when one was obtained, and the input string otherwise.
                file.WriteLine(effectiveLicenseStr);
                file.Close();

                // The successful event is raised only after the file has been written. A write
                // failure throws before this point, so no success is reported for an unwritten
                // file.
                msg = GetLicenseActivationMessage(state, msg);
                _ActivationProcessEnded_Successfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = msg, Status = state, License = lic, LicenseActivationTypeId = licenseActivationTypeId });

            }
            else
            {
                // Every state other than Submitted or OverwriteLicense ends here. That includes
                // Invalid set by the application id check, Empty, and anything else the parser
                // returned.
                msg = GetLicenseActivationMessage(state, msg);
                _ActivationProcessEnded_Unsuccessfully?.Invoke(this, new ActivationProcessEndedEventArgs { Message = msg, Status = state, License = lic, LicenseActivationTypeId = licenseActivationTypeId });
            }

            // Callers read LicenseStringStatus to decide whether the file was written. Only
            // Submitted and OverwriteLicense mean that it was.
            return new PushLicenseToSystemResut { LicenseStringStatus = state, Message = msg, License = lic };
        }

        /// <summary>
        /// The value returned by a push: the final status, the message shown to the user, and the
        /// parsed license, which may be null.
        /// </summary>
        private class PushLicenseToSystemResut
        {
            public LicenseStatus LicenseStringStatus { get; set; }
            public Licensing_Helper.LicenseEntity License { get; set; }
            public string Message { get; set; } = "";
        }

        private void ValidateToGo_General()
        {
            // No additional checks were needed here
        }

        /// <summary>
        /// Marks the username and password as required on the validator and returns its overall
        /// verdict.
        /// </summary>
        private bool IsValidToGo_Online()
        {
            validatorComponent1._Required(tUsername);
            validatorComponent1._Required(tPassword);
            ValidateToGo_General();
            return validatorComponent1._IsValid();
        }
        private bool IsValidToGo_LicenseString()
        {
            validatorComponent1._Required(tLicenseString);
            ValidateToGo_General();
            return validatorComponent1._IsValid();
        }
        /// <summary>
        /// The missing-file message box does not change the return value. The result comes only
        /// from the validator.
        /// </summary>
        private bool IsValidToGo_LicenseFile()
        {
            validatorComponent1._Required(tFilePath);
            if (!string.IsNullOrEmpty(tFilePath.Text) && !System.IO.File.Exists(tFilePath.Text))
                MyMessageBox.ShowError(Properties.Resources.ucNoLicense_LicenseFileNotExists);
            ValidateToGo_General();
            return validatorComponent1._IsValid();
        }
        /// <summary>
        /// All three editor groups clear the validation marks on any change, so an error shown from
        /// a failed OK click disappears as soon as the user edits a field.
        /// </summary>
        private void OnlinePart_EditValueChanged(object sender, EventArgs e)
        {
            this.AnyEditor_EditValueChanged(sender, e);
        }
        private void LicenseStringPart_EditValueChanged(object sender, EventArgs e)
        {
            this.AnyEditor_EditValueChanged(sender, e);
        }
        private void LicenseFilePart_EditValueChanged(object sender, EventArgs e)
        {
            this.AnyEditor_EditValueChanged(sender, e);
        }
        private void AnyEditor_EditValueChanged(object sender, EventArgs e)
        {
            validatorComponent1._ClearErrors();
        }
        /// <summary>
        /// Sets the parent form's accept button so that pressing Enter runs the OK button of the
        /// mode being edited. Before the control is placed on a form, ParentForm is null and
        /// nothing changes.
        /// </summary>
        private void OnlinePart_Ctrl_Entered(object? sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.AcceptButton = comGo_Online;
            }
        }
        private void LicenseFilePart_Ctrl_Entered(object? sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.AcceptButton = comGo_LicenseFile;
            }
        }
        private void LicenseStringPart_Ctrl_Entered(object? sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.AcceptButton = comGo_LicenseString;
            }
        }
    }
}
