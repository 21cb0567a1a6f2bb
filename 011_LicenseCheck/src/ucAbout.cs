/*
 * Dark header that shows a product's details, which the host passes in through SetStaticValues. A
 * click on the control or on any of its labels or logo raises _CloseClicked. The More/Less button
 * raises _ExpandClicked or _CollapsClicked, depending on the _Expanded flag. The control never
 * changes that flag itself, so the host must set _Expanded after resizing, or each later click
 * raises the same event again.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LicenseCheck
{
    /// <summary>
    /// Header of the licence dialog: logo, application name and id, copyright, support address and
    /// extra information. A click on it asks to close; the More/Less button asks to expand or
    /// collapse the licence panel below.
    /// </summary>
    public class ucAbout : XtraUserControl
    {
        private IContainer components = null;
        private PictureBox picLogo;
        private LabelControl lApplicationName;
        private LabelControl lApplicationId;
        private LabelControl lCopyright;
        private LabelControl lSupportEmail;
        private LabelControl lExtraInformation;
        private SimpleButton comExpandCollaps;
        /// <summary>
        /// Mirrors the host's layout state; only the _Expanded setter changes it.
        /// </summary>
        private bool expanded = false;

        public event EventHandler _ExpandClicked;
        public event EventHandler _CollapsClicked;
        public event EventHandler _CloseClicked;

        public ucAbout()
        {
            InitializeComponent();
            picLogo.Image = Properties.Resources.logo_png;
            // Child controls do not pass their clicks on to the parent, so each one is wired
            // separately. The button is left out, so expanding or collapsing never closes the
            // dialog.
            foreach (Control c in new Control[] { this, picLogo, lApplicationName, lApplicationId, lCopyright, lSupportEmail, lExtraInformation })
                c.Click += (object sender, EventArgs e) => _CloseClicked?.Invoke(this, e);
            // Goes through the setter so the button shows its More text from the start.
            _Expanded = false;
        }

        public string _AssemblyApplicationName
        {
            get { return lApplicationName.Text; }
            set { lApplicationName.Text = value; }
        }

        public bool _ExpandCollapsVisible
        {
            get { return comExpandCollaps.Visible; }
            set { comExpandCollaps.Visible = value; }
        }

        /// <summary>
        /// Only changes the button's text; the host decides the heights.
        /// </summary>
        public bool _Expanded
        {
            get { return expanded; }
            set
            {
                expanded = value;
                comExpandCollaps.Text = expanded ? Properties.Resources.ucAbout_Less : Properties.Resources.ucAbout_More;
            }
        }

        public void SetStaticValues(string copyrightText, string supportEmailAddress, string extraInformation, int applicationId, string applicationName)
        {
            lCopyright.Text = copyrightText;
            lSupportEmail.Text = supportEmailAddress;
            lExtraInformation.Text = extraInformation;
            // The id is shown as a plain number, for example 42 shows as "42".
            lApplicationId.Text = applicationId.ToString();
            _AssemblyApplicationName = applicationName;
        }

        private void comExpandCollaps_Click(object sender, EventArgs e)
        {
            // The event asks for the opposite of the current state: when expanded, the click asks
            // to collapse.
            if (expanded)
                _CollapsClicked?.Invoke(this, e);
            else
                _ExpandClicked?.Invoke(this, e);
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
        /// The button is anchored bottom-right, so it stays in the corner when the host changes the
        /// control's height.
        /// </summary>
        private void InitializeComponent()
        {
            picLogo = new PictureBox();
            lApplicationName = new LabelControl();
            lApplicationId = new LabelControl();
            lCopyright = new LabelControl();
            lSupportEmail = new LabelControl();
            lExtraInformation = new LabelControl();
            comExpandCollaps = new SimpleButton();
            SuspendLayout();
            picLogo.Location = new Point(20, 20);
            picLogo.Name = "picLogo";
            picLogo.Size = new Size(64, 64);
            picLogo.SizeMode = PictureBoxSizeMode.Zoom;
            lApplicationName.Appearance.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            lApplicationName.Appearance.ForeColor = Color.WhiteSmoke;
            lApplicationName.Appearance.Options.UseFont = true;
            lApplicationName.Appearance.Options.UseForeColor = true;
            lApplicationName.Location = new Point(100, 24);
            lApplicationName.Name = "lApplicationName";
            lApplicationName.Size = new Size(400, 25);
            lApplicationId.Location = new Point(100, 56);
            lApplicationId.Name = "lApplicationId";
            lApplicationId.Size = new Size(400, 16);
            lCopyright.Location = new Point(100, 80);
            lCopyright.Name = "lCopyright";
            lCopyright.Size = new Size(400, 16);
            lSupportEmail.Location = new Point(100, 104);
            lSupportEmail.Name = "lSupportEmail";
            lSupportEmail.Size = new Size(400, 16);
            lExtraInformation.Location = new Point(100, 128);
            lExtraInformation.Name = "lExtraInformation";
            lExtraInformation.Size = new Size(400, 32);
            comExpandCollaps.AllowFocus = false;
            comExpandCollaps.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            comExpandCollaps.Appearance.ForeColor = Color.WhiteSmoke;
            comExpandCollaps.Appearance.Options.UseForeColor = true;
            comExpandCollaps.Location = new Point(420, 168);
            comExpandCollaps.Name = "comExpandCollaps";
            comExpandCollaps.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            comExpandCollaps.Size = new Size(90, 26);
            comExpandCollaps.Click += comExpandCollaps_Click;
            Appearance.BackColor = Color.FromArgb(47, 47, 47);
            Appearance.Options.UseBackColor = true;
            Controls.Add(picLogo);
            Controls.Add(lApplicationName);
            Controls.Add(lApplicationId);
            Controls.Add(lCopyright);
            Controls.Add(lSupportEmail);
            Controls.Add(lExtraInformation);
            Controls.Add(comExpandCollaps);
            Name = "ucAbout";
            Size = new Size(520, 200);
            ResumeLayout(false);
        }
    }
}
