namespace JallaRel.UserControls
{
    partial class ucDatabaseSpecification
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucDatabaseSpecification));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.nPackageSize = new DevExpress.XtraEditors.TextEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.cEncrypt = new DevExpress.XtraEditors.CheckEdit();
            this.cAssynchronousProcessing = new DevExpress.XtraEditors.CheckEdit();
            this.cTrustedConnection = new DevExpress.XtraEditors.CheckEdit();
            this.ddDatabase = new DevExpress.XtraEditors.LookUpEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPackageSize = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAssynchronousProcessing = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciTrustedConnection = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEncrypt = new DevExpress.XtraLayout.LayoutControlItem();
            this.bw_RefreshDBList = new System.ComponentModel.BackgroundWorker();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.cTrustServerCertificate = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.nPackageSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cEncrypt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAssynchronousProcessing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTrustedConnection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPackageSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAssynchronousProcessing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTrustedConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncrypt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTrustServerCertificate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // nPackageSize
            // 
            this.nPackageSize.EditValue = "";
            this.nPackageSize.Location = new System.Drawing.Point(318, 18);
            this.nPackageSize.Name = "nPackageSize";
            this.nPackageSize.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.nPackageSize.Properties.Appearance.Options.UseFont = true;
            this.nPackageSize.Properties.AutoHeight = false;
            this.nPackageSize.Size = new System.Drawing.Size(62, 24);
            this.nPackageSize.StyleController = this.layoutControl1;
            this.nPackageSize.TabIndex = 2;
            this.nPackageSize.EditValueChanged += new System.EventHandler(this.Ctrl_EditValueChanged);
            this.nPackageSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.spinEdit1_KeyDown);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.cTrustServerCertificate);
            this.layoutControl1.Controls.Add(this.cEncrypt);
            this.layoutControl1.Controls.Add(this.cAssynchronousProcessing);
            this.layoutControl1.Controls.Add(this.nPackageSize);
            this.layoutControl1.Controls.Add(this.cTrustedConnection);
            this.layoutControl1.Controls.Add(this.ddDatabase);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 172, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(382, 93);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // cEncrypt
            // 
            this.cEncrypt.Location = new System.Drawing.Point(2, 71);
            this.cEncrypt.Name = "cEncrypt";
            this.cEncrypt.Properties.Caption = "Encrypt";
            this.cEncrypt.Size = new System.Drawing.Size(175, 20);
            this.cEncrypt.StyleController = this.layoutControl1;
            this.cEncrypt.TabIndex = 6;
            // 
            // cAssynchronousProcessing
            // 
            this.cAssynchronousProcessing.Location = new System.Drawing.Point(2, 46);
            this.cAssynchronousProcessing.Name = "cAssynchronousProcessing";
            this.cAssynchronousProcessing.Properties.Caption = "Asynchronous Processing";
            this.cAssynchronousProcessing.Size = new System.Drawing.Size(175, 20);
            this.cAssynchronousProcessing.StyleController = this.layoutControl1;
            this.cAssynchronousProcessing.TabIndex = 4;
            this.cAssynchronousProcessing.EditValueChanged += new System.EventHandler(this.Ctrl_EditValueChanged);
            // 
            // cTrustedConnection
            // 
            this.cTrustedConnection.Location = new System.Drawing.Point(181, 46);
            this.cTrustedConnection.Name = "cTrustedConnection";
            this.cTrustedConnection.Properties.Caption = "Trusted Connection";
            this.cTrustedConnection.Size = new System.Drawing.Size(199, 20);
            this.cTrustedConnection.StyleController = this.layoutControl1;
            this.cTrustedConnection.TabIndex = 5;
            this.cTrustedConnection.EditValueChanged += new System.EventHandler(this.Ctrl_EditValueChanged);
            // 
            // ddDatabase
            // 
            this.ddDatabase.Location = new System.Drawing.Point(2, 18);
            this.ddDatabase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddDatabase.Name = "ddDatabase";
            this.ddDatabase.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.ddDatabase.Properties.Appearance.Options.UseFont = true;
            this.ddDatabase.Properties.AutoHeight = false;
            editorButtonImageOptions1.Image = global::JallaRel.Properties.Resources.refresh_16x16;
            editorButtonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions2.Image")));
            this.ddDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Refresh", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", 1, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Create Db", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", 2, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.ddDatabase.Properties.NullText = "";
            this.ddDatabase.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.ddDatabase.Size = new System.Drawing.Size(312, 24);
            this.ddDatabase.StyleController = this.layoutControl1;
            this.ddDatabase.TabIndex = 0;
            this.ddDatabase.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ddDatabase_ButtonClick);
            this.ddDatabase.EditValueChanged += new System.EventHandler(this.Ctrl_EditValueChanged);
            this.ddDatabase.Enter += new System.EventHandler(this.ddDatabase_Enter);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.lciPackageSize,
            this.lciAssynchronousProcessing,
            this.emptySpaceItem1,
            this.lciTrustedConnection,
            this.lciEncrypt,
            this.layoutControlItem2});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(382, 93);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.layoutControlItem1.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutControlItem1.Control = this.ddDatabase;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 44);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(66, 44);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(316, 44);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "Databases";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(62, 13);
            // 
            // lciPackageSize
            // 
            this.lciPackageSize.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.lciPackageSize.AppearanceItemCaption.Options.UseForeColor = true;
            this.lciPackageSize.Control = this.nPackageSize;
            this.lciPackageSize.Location = new System.Drawing.Point(316, 0);
            this.lciPackageSize.MaxSize = new System.Drawing.Size(66, 44);
            this.lciPackageSize.MinSize = new System.Drawing.Size(66, 44);
            this.lciPackageSize.Name = "lciPackageSize";
            this.lciPackageSize.Size = new System.Drawing.Size(66, 44);
            this.lciPackageSize.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPackageSize.Text = "Package Size";
            this.lciPackageSize.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciPackageSize.TextSize = new System.Drawing.Size(62, 13);
            // 
            // lciAssynchronousProcessing
            // 
            this.lciAssynchronousProcessing.Control = this.cAssynchronousProcessing;
            this.lciAssynchronousProcessing.Location = new System.Drawing.Point(0, 44);
            this.lciAssynchronousProcessing.MaxSize = new System.Drawing.Size(0, 24);
            this.lciAssynchronousProcessing.MinSize = new System.Drawing.Size(149, 24);
            this.lciAssynchronousProcessing.Name = "lciAssynchronousProcessing";
            this.lciAssynchronousProcessing.Size = new System.Drawing.Size(179, 24);
            this.lciAssynchronousProcessing.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAssynchronousProcessing.TextSize = new System.Drawing.Size(0, 0);
            this.lciAssynchronousProcessing.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 68);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(382, 1);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciTrustedConnection
            // 
            this.lciTrustedConnection.Control = this.cTrustedConnection;
            this.lciTrustedConnection.Location = new System.Drawing.Point(179, 44);
            this.lciTrustedConnection.Name = "lciTrustedConnection";
            this.lciTrustedConnection.Size = new System.Drawing.Size(203, 24);
            this.lciTrustedConnection.TextSize = new System.Drawing.Size(0, 0);
            this.lciTrustedConnection.TextVisible = false;
            // 
            // lciEncrypt
            // 
            this.lciEncrypt.Control = this.cEncrypt;
            this.lciEncrypt.Location = new System.Drawing.Point(0, 69);
            this.lciEncrypt.Name = "lciEncrypt";
            this.lciEncrypt.Size = new System.Drawing.Size(179, 24);
            this.lciEncrypt.TextSize = new System.Drawing.Size(0, 0);
            this.lciEncrypt.TextVisible = false;
            // 
            // bw_RefreshDBList
            // 
            this.bw_RefreshDBList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_RefreshDBList_DoWork);
            this.bw_RefreshDBList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RefreshDBList_RunWorkerCompleted);
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // cTrustServerCertificate
            // 
            this.cTrustServerCertificate.Location = new System.Drawing.Point(181, 71);
            this.cTrustServerCertificate.Name = "cTrustServerCertificate";
            this.cTrustServerCertificate.Properties.Caption = "Trust Server Certificate";
            this.cTrustServerCertificate.Size = new System.Drawing.Size(199, 20);
            this.cTrustServerCertificate.StyleController = this.layoutControl1;
            this.cTrustServerCertificate.TabIndex = 6;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cTrustServerCertificate;
            this.layoutControlItem2.Location = new System.Drawing.Point(179, 69);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(203, 24);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(203, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(203, 24);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // ucDatabaseSpecification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucDatabaseSpecification";
            this.Size = new System.Drawing.Size(382, 93);
            this.Load += new System.EventHandler(this.ucDatabaseSpecification_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nPackageSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cEncrypt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAssynchronousProcessing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTrustedConnection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPackageSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAssynchronousProcessing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTrustedConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncrypt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTrustServerCertificate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.TextEdit nPackageSize;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.CheckEdit cAssynchronousProcessing;
        private DevExpress.XtraEditors.CheckEdit cTrustedConnection;
        private DevExpress.XtraEditors.LookUpEdit ddDatabase;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciPackageSize;
        private DevExpress.XtraLayout.LayoutControlItem lciAssynchronousProcessing;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciTrustedConnection;
        private System.ComponentModel.BackgroundWorker bw_RefreshDBList;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.CheckEdit cEncrypt;
        private DevExpress.XtraLayout.LayoutControlItem lciEncrypt;
        private DevExpress.XtraEditors.CheckEdit cTrustServerCertificate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    }
}
