namespace PeldeRex.UserControls
{
    partial class ucDbServerSpecification
    {

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucDbServerSpecification));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject(); DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            ucCheckList1 = new ucCheckList();
            ddDatabase = new DevExpress.XtraEditors.LookUpEdit();
            ddAuthentication = new DevExpress.XtraEditors.LookUpEdit();
            lPassword = new ucPasswordTextEdit();
            lUsername = new DevExpress.XtraEditors.TextEdit();
            ddServer = new DevExpress.XtraEditors.LookUpEdit();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lcgServerSpecification = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            lcgServerAuthentication = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            lcgDatabaseSpecification = new DevExpress.XtraLayout.LayoutControlGroup();
            lciDbLookup = new DevExpress.XtraLayout.LayoutControlItem();
            lciDbCheckList = new DevExpress.XtraLayout.LayoutControlItem();
            bw_fillServer = new System.ComponentModel.BackgroundWorker();
            bw_RefreshDBList = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ucCheckList1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ddDatabase.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ddAuthentication.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lUsername.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ddServer.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgServerSpecification).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgServerAuthentication).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgDatabaseSpecification).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciDbLookup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciDbCheckList).BeginInit();
            SuspendLayout();
            //
            // layoutControl1
            //
            layoutControl1.Controls.Add(ucCheckList1);
            layoutControl1.Controls.Add(ddDatabase);
            layoutControl1.Controls.Add(ddAuthentication);
            layoutControl1.Controls.Add(lPassword);
            layoutControl1.Controls.Add(lUsername);
            layoutControl1.Controls.Add(ddServer);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1135, 90, 650, 400);
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(377, 479);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            layoutControl1.AllowCustomization = false;
            //
            // ucCheckList1
            //
            ucCheckList1.CheckOnClick = true;
            ucCheckList1.Location = new System.Drawing.Point(14, 265);
            ucCheckList1.Name = "ucCheckList1";
            ucCheckList1.Size = new System.Drawing.Size(349, 196);
            ucCheckList1.StyleController = layoutControl1;
            ucCheckList1.TabIndex = 25;
            ucCheckList1.Enter += new System.EventHandler(Ctrl_Enter);
            //
            // ddDatabase
            //
            ddDatabase.Location = new System.Drawing.Point(96, 237);
            ddDatabase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            ddDatabase.Name = "ddDatabase";
            ddDatabase.Properties.AutoHeight = false;
            editorButtonImageOptions1.Image = (System.Drawing.Image)resources.GetObject("editorButtonImageOptions1.Image");
            ddDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", 1, null, DevExpress.Utils.ToolTipAnchor.Default) });
            ddDatabase.Properties.NullText = "";
            ddDatabase.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            ddDatabase.Size = new System.Drawing.Size(267, 24);
            ddDatabase.StyleController = layoutControl1;
            ddDatabase.TabIndex = 3;
            ddDatabase.ButtonClick += ddDatabase_ButtonClick;
            ddDatabase.EditValueChanged += Ctrl_EditValueChanged;
            ddDatabase.Enter += new System.EventHandler(Ctrl_Enter);
            //
            // ddAuthentication
            //
            ddAuthentication.EnterMoveNextControl = true;
            ddAuthentication.Location = new System.Drawing.Point(96, 108);
            ddAuthentication.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            ddAuthentication.Name = "ddAuthentication";
            ddAuthentication.Properties.Appearance.BackColor = System.Drawing.Color.Gainsboro;
            ddAuthentication.Properties.Appearance.Options.UseBackColor = true;
            ddAuthentication.Properties.AutoHeight = false;
            ddAuthentication.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            ddAuthentication.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 23, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default) });
            ddAuthentication.Properties.NullText = "";
            ddAuthentication.Size = new System.Drawing.Size(267, 24);
            ddAuthentication.StyleController = layoutControl1;
            ddAuthentication.TabIndex = 24;
            ddAuthentication.EditValueChanged += ddAuthentication_EditValueChanged;
            ddAuthentication.Enter += new System.EventHandler(Ctrl_Enter);
            //
            // lPassword
            //
            lPassword._AllowComma = false;
            lPassword._AllowDot = false;
            lPassword._AllowSemiColon = false;
            lPassword._AllowSpace = false;
            lPassword._IconHeight = 12;
            lPassword._JustNumber = false;
            lPassword._ShowButton = false;
            lPassword._ShowText = false;
            lPassword.EnterMoveNextControl = true;
            lPassword.Location = new System.Drawing.Point(96, 164);
            lPassword.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            lPassword.Name = "lPassword";
            lPassword.Properties.AutoHeight = false;
            editorButtonImageOptions2.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("editorButtonImageOptions2.SvgImage");
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 12);
            lPassword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            lPassword.Properties.PasswordChar = '•';
            lPassword.Size = new System.Drawing.Size(267, 24);
            lPassword.StyleController = layoutControl1;
            lPassword.TabIndex = 23;
            lPassword.EditValueChanged += Ctrl_EditValueChanged;
            lPassword.Enter += new System.EventHandler(Ctrl_Enter);
            //
            // lUsername
            //
            lUsername.EnterMoveNextControl = true;
            lUsername.Location = new System.Drawing.Point(96, 136);
            lUsername.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            lUsername.Name = "lUsername";
            lUsername.Properties.AutoHeight = false;
            lUsername.Size = new System.Drawing.Size(267, 24);
            lUsername.StyleController = layoutControl1;
            lUsername.TabIndex = 22;
            lUsername.EditValueChanged += Ctrl_EditValueChanged;
            lUsername.Enter += new System.EventHandler(Ctrl_Enter);
            //
            // ddServer
            //
            ddServer.EnterMoveNextControl = true;
            ddServer.Location = new System.Drawing.Point(96, 35);
            ddServer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            ddServer.Name = "ddServer";
            editorButtonImageOptions3.Image = (System.Drawing.Image)resources.GetObject("editorButtonImageOptions3.Image");
            ddServer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            ddServer.Properties.NullText = "";
            ddServer.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            ddServer.Size = new System.Drawing.Size(267, 24);
            ddServer.StyleController = layoutControl1;
            ddServer.TabIndex = 21;
            ddServer.EditValueChanged += Ctrl_EditValueChanged;
            ddServer.Enter += new System.EventHandler(Ctrl_Enter);
            //
            // Root
            //
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem1, lcgServerSpecification, lcgServerAuthentication, lcgDatabaseSpecification });
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            Root.Size = new System.Drawing.Size(377, 479);
            Root.TextVisible = false;
            //
            // emptySpaceItem1
            //
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 475);
            emptySpaceItem1.MinSize = new System.Drawing.Size(1, 1);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(377, 4);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            //
            // lcgServerSpecification
            //
            lcgServerSpecification.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem5 });
            lcgServerSpecification.Location = new System.Drawing.Point(0, 0);
            lcgServerSpecification.Name = "lcgServerSpecification";
            lcgServerSpecification.Size = new System.Drawing.Size(377, 73);
            lcgServerSpecification.Text = "Server Specification";
            //
            // layoutControlItem5
            //
            layoutControlItem5.Control = ddServer;
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.MaxSize = new System.Drawing.Size(0, 28);
            layoutControlItem5.MinSize = new System.Drawing.Size(159, 28);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(353, 28);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.Text = "Server Name";
            layoutControlItem5.TextSize = new System.Drawing.Size(70, 13);
            //
            // lcgServerAuthentication
            //
            lcgServerAuthentication.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem4, layoutControlItem3 });
            lcgServerAuthentication.Location = new System.Drawing.Point(0, 73);
            lcgServerAuthentication.Name = "lcgServerAuthentication";
            lcgServerAuthentication.Size = new System.Drawing.Size(377, 129);
            lcgServerAuthentication.Text = "Server Authentication";
            //
            // layoutControlItem2
            //
            layoutControlItem2.Control = ddAuthentication;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.MaxSize = new System.Drawing.Size(0, 28);
            layoutControlItem2.MinSize = new System.Drawing.Size(159, 28);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(353, 28);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.Text = "Authentication";
            layoutControlItem2.TextSize = new System.Drawing.Size(70, 13);
            //
            // layoutControlItem4
            //
            layoutControlItem4.Control = lUsername;
            layoutControlItem4.Location = new System.Drawing.Point(0, 28);
            layoutControlItem4.MaxSize = new System.Drawing.Size(0, 28);
            layoutControlItem4.MinSize = new System.Drawing.Size(159, 28);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(353, 28);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.Text = "Login";
            layoutControlItem4.TextSize = new System.Drawing.Size(70, 13);
            //
            // layoutControlItem3
            //
            layoutControlItem3.Control = lPassword;
            layoutControlItem3.Location = new System.Drawing.Point(0, 56);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 28);
            layoutControlItem3.MinSize = new System.Drawing.Size(159, 28);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(353, 28);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.Text = "Password";
            layoutControlItem3.TextSize = new System.Drawing.Size(70, 13);
            //
            // lcgDatabaseSpecification
            //
            lcgDatabaseSpecification.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lciDbLookup, lciDbCheckList });
            lcgDatabaseSpecification.Location = new System.Drawing.Point(0, 202);
            lcgDatabaseSpecification.Name = "lcgDatabaseSpecification";
            lcgDatabaseSpecification.Size = new System.Drawing.Size(377, 273);
            lcgDatabaseSpecification.Text = "Database Specification";
            lcgDatabaseSpecification.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            //
            // lciDbLookup
            //
            lciDbLookup.Control = ddDatabase;
            lciDbLookup.Location = new System.Drawing.Point(0, 0);
            lciDbLookup.MaxSize = new System.Drawing.Size(0, 28);
            lciDbLookup.MinSize = new System.Drawing.Size(136, 28);
            lciDbLookup.Name = "lciDbLookup";
            lciDbLookup.Size = new System.Drawing.Size(353, 28);
            lciDbLookup.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciDbLookup.Text = "Databse Name";
            lciDbLookup.TextSize = new System.Drawing.Size(70, 13);
            //
            // lciDbCheckList
            //
            lciDbCheckList.Control = ucCheckList1;
            lciDbCheckList.Location = new System.Drawing.Point(0, 28);
            lciDbCheckList.Name = "lciDbCheckList";
            lciDbCheckList.Size = new System.Drawing.Size(353, 200);
            lciDbCheckList.TextSize = new System.Drawing.Size(0, 0);
            lciDbCheckList.TextVisible = false;
            //
            // bw_fillServer
            //
            bw_fillServer.DoWork += bw_fillServer_DoWork;
            bw_fillServer.RunWorkerCompleted += bw_fillServer_RunWorkerCompleted;
            //
            // bw_RefreshDBList
            //
            bw_RefreshDBList.WorkerReportsProgress = true;
            bw_RefreshDBList.WorkerSupportsCancellation = true;
            bw_RefreshDBList.DoWork += bw_RefreshDBList_DoWork;
            bw_RefreshDBList.RunWorkerCompleted += bw_RefreshDBList_RunWorkerCompleted;
            //
            // ucDbServerSpecification
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            MinimumSize = new System.Drawing.Size(0, 113);
            Name = "ucDbServerSpecification";
            Size = new System.Drawing.Size(377, 479);
            Load += ucDbServerSpecification_Load;
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ucCheckList1).EndInit();
            ((System.ComponentModel.ISupportInitialize)ddDatabase.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)ddAuthentication.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)lPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)lUsername.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)ddServer.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcgServerSpecification).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcgServerAuthentication).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcgDatabaseSpecification).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciDbLookup).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciDbCheckList).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private  DevExpress.XtraLayout.LayoutControl layoutControl1;
        private  DevExpress.XtraLayout.LayoutControlGroup Root;
        private  DevExpress.XtraEditors.LookUpEdit ddAuthentication;
        private  ucPasswordTextEdit lPassword;
        private  DevExpress.XtraEditors.TextEdit lUsername;
        private  DevExpress.XtraEditors.LookUpEdit ddServer;
        private  DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private  DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private  DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private  DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private  DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private  System.ComponentModel.BackgroundWorker bw_fillServer;
        private  System.ComponentModel.BackgroundWorker bw_RefreshDBList;
        private DevExpress.XtraEditors.LookUpEdit ddDatabase;
        private DevExpress.XtraLayout.LayoutControlGroup lcgServerSpecification;
        private DevExpress.XtraLayout.LayoutControlGroup lcgServerAuthentication;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDatabaseSpecification;
        private DevExpress.XtraLayout.LayoutControlItem lciDbLookup;
        private ucCheckList ucCheckList1;
        private DevExpress.XtraLayout.LayoutControlItem lciDbCheckList;
    }
}
