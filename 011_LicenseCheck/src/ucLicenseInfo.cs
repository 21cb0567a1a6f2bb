/*
 * A DevExpress WinForms user control that lists license details as caption/value rows and forwards
 * its three button clicks to subscribers as events. _SetLicense reads every LicenseEntity property
 * marked with ShowInLicenseInfoAttribute and whose ShowInLicenseInfo is true. It passes each one
 * with a non-empty value to SetProperty, which appends a row to tablePanel1. It then returns a
 * suggested height for the host to size itself. _LicenseState reads and writes the headline label,
 * and the buttons take no action here beyond raising events.
 */
using DevExpress.XtraEditors;
using Licensing_Helper;
using RhoAppSettingsManagement.Logic;
using ZalraVia.Conversions;
using ZalraVia.EncryptionHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LicenseCheck
{
    public class ucLicenseInfo : XtraUserControl
    {
        private IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lLicenseState;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton comCancel;
        private DevExpress.Utils.Layout.TablePanel tablePanel1;
        private DevExpress.XtraEditors.SimpleButton comRefreshLicense;
        private DevExpress.XtraEditors.SimpleButton comRemoveLocalLicense;

        public ucLicenseInfo()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Resets the suggested height to 250 before counting, so the value returned depends only
        /// on this call's rows.
        /// </summary>
        public int _SetLicense(LicenseEntity license)
        {
            suggestingHeight = 250;
            DateTime lastVisit = AppSettingsManager.GetValue(ConfigKeys.GetConfigPath_ProgramData(), ConfigKeys.LastVisitKey).Decode("").ToDateTime(DateTime.MinValue);
            if (lastVisit >= DateTime.Now) lastVisit = DateTime.MinValue;
            // Rows appear in the order GetProperties returns, which the runtime does not guarantee
            // to be declaration order.
            List<PropertyInfo> liProps = typeof(LicenseEntity).GetProperties().Where(pi => pi.GetCustomAttribute(typeof(ShowInLicenseInfoAttribute)) is not null
              && ((ShowInLicenseInfoAttribute)pi.GetCustomAttribute(typeof(ShowInLicenseInfoAttribute))).ShowInLicenseInfo).ToList();
            int num = 0;
            foreach (PropertyInfo liProp in liProps)
            {
                ShowInLicenseInfoAttribute attr = (ShowInLicenseInfoAttribute)liProp.GetCustomAttribute(typeof(ShowInLicenseInfoAttribute));
                if (attr is not null && attr.ShowInLicenseInfo)
                {
                    string DisplayAs = attr.DisplayAs;
                    string val = liProp.GetValue(license).ToString("", "");
                    // Empty values get no row and do not advance num, so row indices passed to
                    // SetProperty stay contiguous from 0.
                    if (!string.IsNullOrEmpty(val))
                    {
                        if (liProp.Name == "ExpirationDate")
                        {
                            // Compares by string form in the current culture, so an expiration at
                            // DateTime.MinValue or DateTime.MaxValue shows the "never expires"
                            // resource text instead.
                            if (val == DateTime.MinValue.ToString() || val == DateTime.MaxValue.ToString()) val = Properties.Resources.ucLicenseInfo_LicenseNeverExpire;
                        }
                        // Only the AppName1 value is drawn bold.
                        SetProperty(DisplayAs, val, num, liProp.Name == "AppName1");
                        // The first five rows fit the base height, and each later row adds 35;
                        // seven shown rows give 250 + 2 × 35 = 320.
                        if (num > 4)
                        {
                            suggestingHeight += 35;
                        }
                        num += 1;
                    }                   
                }
            }
            return suggestingHeight;
        }

        private int suggestingHeight = 250;

        public event EventHandler _CancelClicked;

        public string _ApplicationName {  get;  set; } = "";

        internal string _LicenseState
        {
            get
            {
                return lLicenseState.Text;
            }
            set
            {
                lLicenseState.Text = value;
            }
        }

        /// <summary>
        /// Appends a relative row of weight 26, then places a gray caption in column 0 and a
        /// WhiteSmoke value in column 1 at rowNo. For bold values it uses the label's own font
        /// family at one point larger.
        /// </summary>
        private void SetProperty(string text, string val, int rowNo, bool isBold = false)
        {
            tablePanel1.Rows.Add(new DevExpress.Utils.Layout.TablePanelRow(
                DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 26));
            DevExpress.XtraEditors.LabelControl lText = new();
            lText.Appearance.ForeColor = Color.Gray;
            lText.Appearance.Options.UseForeColor = true;
            lText.Text = text;
            tablePanel1.Controls.Add(lText);
            tablePanel1.SetColumn(lText, 0);
            tablePanel1.SetRow(lText, rowNo);
            DevExpress.XtraEditors.LabelControl lVal = new();
            if (isBold) lVal.Appearance.Font = new System.Drawing.Font(lVal.Appearance.Font.FontFamily, lVal.Appearance.Font.Size + 1, FontStyle.Bold);
            lVal.Appearance.ForeColor = Color.WhiteSmoke;
            lVal.Appearance.Options.UseForeColor = true;
            lVal.Text = val;
            tablePanel1.Controls.Add(lVal);
            tablePanel1.SetColumn(lVal, 1);
            tablePanel1.SetRow(lVal, rowNo);
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
            _CancelClicked?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler _RefreshLicenseClicked;
        /// <summary>
        /// Passes on the button's own sender and arguments, whereas the cancel and remove events
        /// send this control and EventArgs.Empty.
        /// </summary>
        private void comRefreshLicense_Click(object sender, EventArgs e)
        {
            _RefreshLicenseClicked?.Invoke(sender, e);
        }

        public event EventHandler _RemoveLocalLicenseClicked;
        private void comRemoveLocalLicense_Click(object sender, EventArgs e)
        {
            _RemoveLocalLicenseClicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 520×263 dark panel. The state label sits between two line separators, the table
        /// panel is at (3, 57), and the buttons are anchored to the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucLicenseInfo));
            lLicenseState = new DevExpress.XtraEditors.LabelControl();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            comCancel = new DevExpress.XtraEditors.SimpleButton();
            tablePanel1 = new DevExpress.Utils.Layout.TablePanel();
            comRefreshLicense = new DevExpress.XtraEditors.SimpleButton();
            comRemoveLocalLicense = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(tablePanel1)).BeginInit();
            SuspendLayout();
            lLicenseState.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            lLicenseState.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            lLicenseState.Appearance.Options.UseFont = true;
            lLicenseState.Appearance.Options.UseForeColor = true;
            lLicenseState.Appearance.Options.UseTextOptions = true;
            lLicenseState.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lLicenseState.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lLicenseState.Dock = System.Windows.Forms.DockStyle.Top;
            lLicenseState.Location = new System.Drawing.Point(0, 3);
            lLicenseState.Name = "lLicenseState";
            lLicenseState.Size = new System.Drawing.Size(520, 40);
            lLicenseState.TabIndex = 28;
            lLicenseState.Text = "Your Application is Activated";
            labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl7.Dock = System.Windows.Forms.DockStyle.Top;
            labelControl7.LineVisible = true;
            labelControl7.Location = new System.Drawing.Point(0, 0);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(520, 3);
            labelControl7.TabIndex = 30;
            labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            labelControl1.LineVisible = true;
            labelControl1.Location = new System.Drawing.Point(0, 43);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(520, 3);
            labelControl1.TabIndex = 31;
            comCancel.AllowFocus = false;
            comCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comCancel.Appearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            comCancel.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            comCancel.Appearance.Options.UseBorderColor = true;
            comCancel.Appearance.Options.UseForeColor = true;
            comCancel.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("comCancel.ImageOptions.SvgImage");
            comCancel.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.CurrentColor;
            comCancel.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            comCancel.Location = new System.Drawing.Point(488, 232);
            comCancel.Name = "comCancel";
            comCancel.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            comCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            comCancel.Size = new System.Drawing.Size(31, 31);
            comCancel.TabIndex = 61;
            comCancel.Click += comCancel_Click;
            tablePanel1.Columns.AddRange(new DevExpress.Utils.Layout.TablePanelColumn[] {
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 18.87F),
            new DevExpress.Utils.Layout.TablePanelColumn(DevExpress.Utils.Layout.TablePanelEntityStyle.Absolute, 41.13F)});
            tablePanel1.Location = new System.Drawing.Point(3, 57);
            tablePanel1.Name = "tablePanel1";
            tablePanel1.Rows.AddRange(new DevExpress.Utils.Layout.TablePanelRow[] {
            new DevExpress.Utils.Layout.TablePanelRow(DevExpress.Utils.Layout.TablePanelEntityStyle.Relative, 26F)});
            tablePanel1.Size = new System.Drawing.Size(340, 140);
            tablePanel1.TabIndex = 62;
            tablePanel1.UseSkinIndents = true;
            comRefreshLicense.AllowFocus = false;
            comRefreshLicense.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            comRefreshLicense.Appearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            comRefreshLicense.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            comRefreshLicense.Appearance.Options.UseBorderColor = true;
            comRefreshLicense.Appearance.Options.UseForeColor = true;
            comRefreshLicense.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            comRefreshLicense.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("comRefreshLicense.ImageOptions.SvgImage");
            comRefreshLicense.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.CurrentColor;
            comRefreshLicense.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
            comRefreshLicense.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            comRefreshLicense.Location = new System.Drawing.Point(31, 232);
            comRefreshLicense.Name = "comRefreshLicense";
            comRefreshLicense.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            comRefreshLicense.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            comRefreshLicense.Size = new System.Drawing.Size(31, 31);
            comRefreshLicense.TabIndex = 63;
            comRefreshLicense.ToolTip = "Refresh license";
            comRefreshLicense.Click += comRefreshLicense_Click;
            comRemoveLocalLicense.AllowFocus = false;
            comRemoveLocalLicense.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            comRemoveLocalLicense.Appearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            comRemoveLocalLicense.Appearance.ForeColor = System.Drawing.Color.Transparent;
            comRemoveLocalLicense.Appearance.Options.UseBorderColor = true;
            comRemoveLocalLicense.Appearance.Options.UseForeColor = true;
            comRemoveLocalLicense.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            comRemoveLocalLicense.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            comRemoveLocalLicense.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("comRemoveLocalLicense.ImageOptions.SvgImage");
            comRemoveLocalLicense.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.CurrentColor;
            comRemoveLocalLicense.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
            comRemoveLocalLicense.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            comRemoveLocalLicense.Location = new System.Drawing.Point(3, 232);
            comRemoveLocalLicense.Name = "comRemoveLocalLicense";
            comRemoveLocalLicense.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            comRemoveLocalLicense.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            comRemoveLocalLicense.Size = new System.Drawing.Size(22, 28);
            comRemoveLocalLicense.TabIndex = 65;
            comRemoveLocalLicense.ToolTip = "Revoke License";
            comRemoveLocalLicense.Click += comRemoveLocalLicense_Click;
            Appearance.BackColor = System.Drawing.Color.FromArgb(47, 47, 47);
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(comRemoveLocalLicense);
            Controls.Add(comRefreshLicense);
            Controls.Add(tablePanel1);
            Controls.Add(comCancel);
            Controls.Add(labelControl1);
            Controls.Add(lLicenseState);
            Controls.Add(labelControl7);
            Name = "ucLicenseInfo";
            Size = new System.Drawing.Size(520, 263);
            ((System.ComponentModel.ISupportInitialize)(tablePanel1)).EndInit();
            ResumeLayout(false);
        }
    }
}
