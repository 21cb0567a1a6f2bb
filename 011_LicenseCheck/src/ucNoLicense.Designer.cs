namespace LicenseCheck
{
    partial class ucNoLicense
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucNoLicense));
            this.lLicenseState = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comCopyUID = new DevExpress.XtraEditors.SimpleButton();
            this.lUIDCopied = new DevExpress.XtraEditors.LabelControl();
            this.tLicenseString = new DevExpress.XtraEditors.MemoEdit();
            this.comGo_Online = new DevExpress.XtraEditors.SimpleButton();
            this.tFilePath = new PeldeRex.UserControls.ucBrowse();
            this.tPassword = new DevExpress.XtraEditors.TextEdit();
            this.tUsername = new DevExpress.XtraEditors.TextEdit();
            this.rdOnline = new System.Windows.Forms.RadioButton();
            this.rdLicenseString = new System.Windows.Forms.RadioButton();
            this.rdLicenseFile = new System.Windows.Forms.RadioButton();
            this.l1 = new System.Windows.Forms.Label();
            this.l2 = new System.Windows.Forms.Label();
            this.comGo_LicenseString = new DevExpress.XtraEditors.SimpleButton();
            this.comGo_LicenseFile = new DevExpress.XtraEditors.SimpleButton();
            this.l3 = new System.Windows.Forms.Label();
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.comCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cRemember = new DevExpress.XtraEditors.CheckEdit();
            this.tGUID = new PeldeRex.UserControls.ucTextEdit();
            this.validatorComponent1 = new PeldeRex.UserControls.ValidatorComponent(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.tLicenseString.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRemember.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGUID.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lLicenseState
            // 
            this.lLicenseState.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.lLicenseState.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lLicenseState.Appearance.Options.UseFont = true;
            this.lLicenseState.Appearance.Options.UseForeColor = true;
            this.lLicenseState.Appearance.Options.UseTextOptions = true;
            this.lLicenseState.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lLicenseState.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lLicenseState.Dock = System.Windows.Forms.DockStyle.Top;
            this.lLicenseState.Location = new System.Drawing.Point(0, 3);
            this.lLicenseState.MaximumSize = new System.Drawing.Size(0, 40);
            this.lLicenseState.MinimumSize = new System.Drawing.Size(0, 40);
            this.lLicenseState.Name = "lLicenseState";
            this.lLicenseState.Size = new System.Drawing.Size(520, 40);
            this.lLicenseState.TabIndex = 28;
            this.lLicenseState.Text = "License not found";
            // 
            // labelControl7
            // 
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl7.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl7.LineVisible = true;
            this.labelControl7.Location = new System.Drawing.Point(0, 0);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(520, 3);
            this.labelControl7.TabIndex = 30;
            // 
            // labelControl1
            // 
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl1.LineVisible = true;
            this.labelControl1.Location = new System.Drawing.Point(0, 43);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(520, 3);
            this.labelControl1.TabIndex = 31;
            // 
            // comCopyUID
            // 
            this.comCopyUID.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.comCopyUID.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.comCopyUID.Appearance.Options.UseFont = true;
            this.comCopyUID.Appearance.Options.UseForeColor = true;
            this.comCopyUID.Appearance.Options.UseTextOptions = true;
            this.comCopyUID.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.comCopyUID.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.comCopyUID.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.comCopyUID.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comCopyUID.ImageOptions.SvgImage")));
            this.comCopyUID.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.comCopyUID.Location = new System.Drawing.Point(0, 419);
            this.comCopyUID.Name = "comCopyUID";
            this.comCopyUID.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            this.comCopyUID.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.comCopyUID.Size = new System.Drawing.Size(520, 31);
            this.comCopyUID.TabIndex = 11;
            this.comCopyUID.Text = "Copy UID to obtain license from the center";
            this.comCopyUID.Click += new System.EventHandler(this.comCopyUID_Click);
            // 
            // lUIDCopied
            // 
            this.lUIDCopied.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lUIDCopied.Appearance.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lUIDCopied.Appearance.Options.UseFont = true;
            this.lUIDCopied.Appearance.Options.UseForeColor = true;
            this.lUIDCopied.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lUIDCopied.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lUIDCopied.Location = new System.Drawing.Point(0, 403);
            this.lUIDCopied.Name = "lUIDCopied";
            this.lUIDCopied.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.lUIDCopied.Size = new System.Drawing.Size(520, 16);
            this.lUIDCopied.TabIndex = 37;
            this.lUIDCopied.Text = "UID copied into your clipboard";
            this.lUIDCopied.Visible = false;
            // 
            // tLicenseString
            // 
            this.tLicenseString.EditValue = "";
            this.tLicenseString.Location = new System.Drawing.Point(45, 312);
            this.tLicenseString.Name = "tLicenseString";
            this.tLicenseString.Properties.Appearance.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tLicenseString.Properties.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.tLicenseString.Properties.Appearance.Options.UseBackColor = true;
            this.tLicenseString.Properties.Appearance.Options.UseForeColor = true;
            this.tLicenseString.Properties.ReadOnly = true;
            this.tLicenseString.Size = new System.Drawing.Size(250, 52);
            this.tLicenseString.TabIndex = 9;
            this.tLicenseString.EditValueChanged += new System.EventHandler(this.LicenseStringPart_EditValueChanged);
            this.tLicenseString.Click += new System.EventHandler(this.tLicenseString_Click);
            this.tLicenseString.Enter += new System.EventHandler(this.LicenseStringPart_Ctrl_Entered);
            // 
            // comGo_Online
            // 
            this.comGo_Online.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.comGo_Online.Appearance.Options.UseForeColor = true;
            this.comGo_Online.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.comGo_Online.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.comGo_Online.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comGo_Online.ImageOptions.SvgImage")));
            this.comGo_Online.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            this.comGo_Online.Location = new System.Drawing.Point(300, 110);
            this.comGo_Online.Name = "comGo_Online";
            this.comGo_Online.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            this.comGo_Online.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.comGo_Online.Size = new System.Drawing.Size(48, 30);
            this.comGo_Online.TabIndex = 4;
            this.comGo_Online.Text = "OK";
            this.comGo_Online.Click += new System.EventHandler(this.comGo_Online_Click);
            this.comGo_Online.Enter += new System.EventHandler(this.OnlinePart_Ctrl_Entered);
            // 
            // tFilePath
            // 
            this.tFilePath._BrowseType = PeldeRex.UserControls.ucBrowse.BrowseTypeEnum.File;
            this.tFilePath._DefaultLocation = "";
            this.tFilePath._NullColor = System.Drawing.Color.WhiteSmoke;
            this.tFilePath.Location = new System.Drawing.Point(104, 230);
            this.tFilePath.Name = "tFilePath";
            this.tFilePath.Properties.Appearance.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tFilePath.Properties.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.tFilePath.Properties.Appearance.Options.UseBackColor = true;
            this.tFilePath.Properties.Appearance.Options.UseForeColor = true;
            this.tFilePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tFilePath.Properties.ReadOnly = true;
            this.tFilePath.Size = new System.Drawing.Size(191, 20);
            this.tFilePath.TabIndex = 6;
            this.tFilePath.EditValueChanged += new System.EventHandler(this.LicenseFilePart_EditValueChanged);
            this.tFilePath.Click += new System.EventHandler(this.tFilePath_Click);
            this.tFilePath.Enter += new System.EventHandler(this.LicenseFilePart_Ctrl_Entered);
            // 
            // tPassword
            // 
            this.tPassword.Location = new System.Drawing.Point(104, 128);
            this.tPassword.Name = "tPassword";
            this.tPassword.Properties.Appearance.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tPassword.Properties.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.tPassword.Properties.Appearance.Options.UseBackColor = true;
            this.tPassword.Properties.Appearance.Options.UseForeColor = true;
            this.tPassword.Properties.PasswordChar = '•';
            this.tPassword.Size = new System.Drawing.Size(191, 20);
            this.tPassword.TabIndex = 2;
            this.tPassword.EditValueChanged += new System.EventHandler(this.OnlinePart_EditValueChanged);
            this.tPassword.Click += new System.EventHandler(this.tUsername_Click);
            this.tPassword.Enter += new System.EventHandler(this.OnlinePart_Ctrl_Entered);
            // 
            // tUsername
            // 
            this.tUsername.Location = new System.Drawing.Point(104, 102);
            this.tUsername.Name = "tUsername";
            this.tUsername.Properties.Appearance.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tUsername.Properties.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.tUsername.Properties.Appearance.Options.UseBackColor = true;
            this.tUsername.Properties.Appearance.Options.UseForeColor = true;
            this.tUsername.Size = new System.Drawing.Size(191, 20);
            this.tUsername.TabIndex = 1;
            this.tUsername.EditValueChanged += new System.EventHandler(this.OnlinePart_EditValueChanged);
            this.tUsername.Click += new System.EventHandler(this.tUsername_Click);
            this.tUsername.Enter += new System.EventHandler(this.OnlinePart_Ctrl_Entered);
            // 
            // rdOnline
            // 
            this.rdOnline.AutoSize = true;
            this.rdOnline.Checked = true;
            this.rdOnline.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rdOnline.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.rdOnline.Location = new System.Drawing.Point(23, 77);
            this.rdOnline.Name = "rdOnline";
            this.rdOnline.Size = new System.Drawing.Size(184, 18);
            this.rdOnline.TabIndex = 46;
            this.rdOnline.TabStop = true;
            this.rdOnline.Text = "Activate Online Automatically";
            this.rdOnline.UseVisualStyleBackColor = true;
            this.rdOnline.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
            this.rdOnline.Enter += new System.EventHandler(this.OnlinePart_Ctrl_Entered);
            // 
            // rdLicenseString
            // 
            this.rdLicenseString.AutoSize = true;
            this.rdLicenseString.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rdLicenseString.ForeColor = System.Drawing.Color.Gray;
            this.rdLicenseString.Location = new System.Drawing.Point(23, 288);
            this.rdLicenseString.Name = "rdLicenseString";
            this.rdLicenseString.Size = new System.Drawing.Size(161, 18);
            this.rdLicenseString.TabIndex = 8;
            this.rdLicenseString.Text = "Activate by license string";
            this.rdLicenseString.UseVisualStyleBackColor = true;
            this.rdLicenseString.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
            this.rdLicenseString.Enter += new System.EventHandler(this.LicenseStringPart_Ctrl_Entered);
            // 
            // rdLicenseFile
            // 
            this.rdLicenseFile.AutoSize = true;
            this.rdLicenseFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rdLicenseFile.ForeColor = System.Drawing.Color.Gray;
            this.rdLicenseFile.Location = new System.Drawing.Point(23, 205);
            this.rdLicenseFile.Name = "rdLicenseFile";
            this.rdLicenseFile.Size = new System.Drawing.Size(146, 18);
            this.rdLicenseFile.TabIndex = 5;
            this.rdLicenseFile.Text = "Activate by license file";
            this.rdLicenseFile.UseVisualStyleBackColor = true;
            this.rdLicenseFile.CheckedChanged += new System.EventHandler(this.rd_CheckedChanged);
            this.rdLicenseFile.Enter += new System.EventHandler(this.LicenseFilePart_Ctrl_Entered);
            // 
            // l1
            // 
            this.l1.AutoSize = true;
            this.l1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.l1.Location = new System.Drawing.Point(45, 106);
            this.l1.Name = "l1";
            this.l1.Size = new System.Drawing.Size(55, 13);
            this.l1.TabIndex = 54;
            this.l1.Text = "Username";
            // 
            // l2
            // 
            this.l2.AutoSize = true;
            this.l2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.l2.Location = new System.Drawing.Point(45, 131);
            this.l2.Name = "l2";
            this.l2.Size = new System.Drawing.Size(53, 13);
            this.l2.TabIndex = 55;
            this.l2.Text = "Password";
            // 
            // comGo_LicenseString
            // 
            this.comGo_LicenseString.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.comGo_LicenseString.Appearance.Options.UseForeColor = true;
            this.comGo_LicenseString.Enabled = false;
            this.comGo_LicenseString.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.comGo_LicenseString.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.comGo_LicenseString.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comGo_LicenseString.ImageOptions.SvgImage")));
            this.comGo_LicenseString.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            this.comGo_LicenseString.Location = new System.Drawing.Point(300, 323);
            this.comGo_LicenseString.Name = "comGo_LicenseString";
            this.comGo_LicenseString.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            this.comGo_LicenseString.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.comGo_LicenseString.Size = new System.Drawing.Size(48, 30);
            this.comGo_LicenseString.TabIndex = 10;
            this.comGo_LicenseString.Text = "OK";
            this.comGo_LicenseString.Click += new System.EventHandler(this.comGo_LicenseString_Click);
            this.comGo_LicenseString.Enter += new System.EventHandler(this.LicenseStringPart_Ctrl_Entered);
            // 
            // comGo_LicenseFile
            // 
            this.comGo_LicenseFile.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.comGo_LicenseFile.Appearance.Options.UseForeColor = true;
            this.comGo_LicenseFile.Enabled = false;
            this.comGo_LicenseFile.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.comGo_LicenseFile.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.comGo_LicenseFile.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comGo_LicenseFile.ImageOptions.SvgImage")));
            this.comGo_LicenseFile.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            this.comGo_LicenseFile.Location = new System.Drawing.Point(300, 225);
            this.comGo_LicenseFile.Name = "comGo_LicenseFile";
            this.comGo_LicenseFile.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            this.comGo_LicenseFile.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.comGo_LicenseFile.Size = new System.Drawing.Size(48, 30);
            this.comGo_LicenseFile.TabIndex = 7;
            this.comGo_LicenseFile.Text = "OK";
            this.comGo_LicenseFile.Click += new System.EventHandler(this.comGo_LicenseFile_Click);
            this.comGo_LicenseFile.Enter += new System.EventHandler(this.LicenseFilePart_Ctrl_Entered);
            // 
            // l3
            // 
            this.l3.AutoSize = true;
            this.l3.ForeColor = System.Drawing.Color.Gray;
            this.l3.Location = new System.Drawing.Point(47, 233);
            this.l3.Name = "l3";
            this.l3.Size = new System.Drawing.Size(48, 13);
            this.l3.TabIndex = 58;
            this.l3.Text = "File path";
            // 
            // progressPanel1
            // 
            this.progressPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel1.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.Appearance.Options.UseForeColor = true;
            this.progressPanel1.AppearanceCaption.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.progressPanel1.AppearanceCaption.Options.UseForeColor = true;
            this.progressPanel1.AppearanceDescription.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.progressPanel1.AppearanceDescription.Options.UseForeColor = true;
            this.progressPanel1.Location = new System.Drawing.Point(405, 141);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new System.Drawing.Size(56, 33);
            this.progressPanel1.TabIndex = 59;
            this.progressPanel1.Text = "progressPanel1";
            this.progressPanel1.Visible = false;
            // 
            // comCancel
            // 
            this.comCancel.AllowFocus = false;
            this.comCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comCancel.Appearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.comCancel.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.comCancel.Appearance.Options.UseBorderColor = true;
            this.comCancel.Appearance.Options.UseForeColor = true;
            this.comCancel.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comCancel.ImageOptions.SvgImage")));
            this.comCancel.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            this.comCancel.Location = new System.Drawing.Point(489, 417);
            this.comCancel.Name = "comCancel";
            this.comCancel.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            this.comCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.comCancel.Size = new System.Drawing.Size(34, 34);
            this.comCancel.TabIndex = 12;
            this.comCancel.Click += new System.EventHandler(this.comCancel_Click);
            // 
            // cRemember
            // 
            this.cRemember.Location = new System.Drawing.Point(104, 154);
            this.cRemember.Name = "cRemember";
            this.cRemember.Properties.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.cRemember.Properties.Appearance.Options.UseForeColor = true;
            this.cRemember.Properties.Caption = "Remember credentials";
            this.cRemember.Size = new System.Drawing.Size(133, 20);
            this.cRemember.TabIndex = 3;
            this.cRemember.EditValueChanged += new System.EventHandler(this.OnlinePart_EditValueChanged);
            // 
            // tGUID
            // 
            this.tGUID._ForeColor = System.Drawing.Color.LightGray;
            this.tGUID._NullColor = System.Drawing.Color.LightGray;
            this.tGUID.Dock = System.Windows.Forms.DockStyle.Top;
            this.tGUID.Location = new System.Drawing.Point(0, 46);
            this.tGUID.MaximumSize = new System.Drawing.Size(0, 28);
            this.tGUID.MinimumSize = new System.Drawing.Size(0, 28);
            this.tGUID.Name = "tGUID";
            this.tGUID.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.tGUID.Properties.Appearance.ForeColor = System.Drawing.Color.LightGray;
            this.tGUID.Properties.Appearance.Options.UseBackColor = true;
            this.tGUID.Properties.Appearance.Options.UseForeColor = true;
            this.tGUID.Properties.Appearance.Options.UseTextOptions = true;
            this.tGUID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tGUID.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tGUID.Properties.NullText = "Your - GUID";
            this.tGUID.Size = new System.Drawing.Size(520, 28);
            this.tGUID.TabIndex = 0;
            this.tGUID.EditValueChanged += new System.EventHandler(this.OnlinePart_EditValueChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.LineColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.labelControl2.LineVisible = true;
            this.labelControl2.Location = new System.Drawing.Point(10, 185);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(285, 2);
            this.labelControl2.TabIndex = 63;
            // 
            // labelControl3
            // 
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.LineColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.labelControl3.LineVisible = true;
            this.labelControl3.Location = new System.Drawing.Point(10, 268);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(285, 2);
            this.labelControl3.TabIndex = 64;
            // 
            // ucNoLicense
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(47, 47, 47);
            this.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.tGUID);
            this.Controls.Add(this.cRemember);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.progressPanel1);
            this.Controls.Add(this.l3);
            this.Controls.Add(this.comGo_LicenseFile);
            this.Controls.Add(this.comGo_LicenseString);
            this.Controls.Add(this.l2);
            this.Controls.Add(this.l1);
            this.Controls.Add(this.tLicenseString);
            this.Controls.Add(this.comGo_Online);
            this.Controls.Add(this.tFilePath);
            this.Controls.Add(this.tPassword);
            this.Controls.Add(this.tUsername);
            this.Controls.Add(this.rdOnline);
            this.Controls.Add(this.rdLicenseString);
            this.Controls.Add(this.rdLicenseFile);
            this.Controls.Add(this.lUIDCopied);
            this.Controls.Add(this.comCopyUID);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lLicenseState);
            this.Controls.Add(this.labelControl7);
            this.Name = "ucNoLicense";
            this.Size = new System.Drawing.Size(520, 450);
            ((System.ComponentModel.ISupportInitialize)(this.tLicenseString.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRemember.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGUID.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl lLicenseState;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton comCopyUID;
        private DevExpress.XtraEditors.LabelControl lUIDCopied;
        private DevExpress.XtraEditors.MemoEdit tLicenseString;
        private DevExpress.XtraEditors.SimpleButton comGo_Online;
        private PeldeRex.UserControls.ucBrowse tFilePath;
        private DevExpress.XtraEditors.TextEdit tPassword;
        private DevExpress.XtraEditors.TextEdit tUsername;
        private System.Windows.Forms.RadioButton rdOnline;
        private System.Windows.Forms.RadioButton rdLicenseString;
        private System.Windows.Forms.RadioButton rdLicenseFile;
        private System.Windows.Forms.Label l1;
        private System.Windows.Forms.Label l2;
        private DevExpress.XtraEditors.SimpleButton comGo_LicenseString;
        private DevExpress.XtraEditors.SimpleButton comGo_LicenseFile;
        private System.Windows.Forms.Label l3;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraEditors.SimpleButton comCancel;
        private DevExpress.XtraEditors.CheckEdit cRemember;
        private PeldeRex.UserControls.ucTextEdit tGUID;
        private PeldeRex.UserControls.ValidatorComponent validatorComponent1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
    }
}
