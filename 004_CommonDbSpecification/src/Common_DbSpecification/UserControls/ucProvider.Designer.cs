namespace Common_DbSpecification.Usercontrols
{
    partial class ucProvider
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
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.tFilePath = new DevExpress.XtraEditors.ButtonEdit();
            this.tServer = new DevExpress.XtraEditors.TextEdit();
            this.ddServer = new DevExpress.XtraEditors.LookUpEdit();
            this.ddProvider = new DevExpress.XtraEditors.LookUpEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciServerLookup = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciServerTxt = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSourceFile = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.bwFillServerList = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddProvider.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerLookup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerTxt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourceFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.tFilePath);
            this.layoutControl1.Controls.Add(this.tServer);
            this.layoutControl1.Controls.Add(this.ddServer);
            this.layoutControl1.Controls.Add(this.ddProvider);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(878, 43, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(325, 206);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            this.layoutControl1.AllowCustomization = false;
            // 
            // tFilePath
            // 
            this.tFilePath.Location = new System.Drawing.Point(2, 164);
            this.tFilePath.Name = "tFilePath";
            this.tFilePath.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tFilePath.Properties.Appearance.Options.UseFont = true;
            this.tFilePath.Properties.AutoHeight = false;
            this.tFilePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", 20, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "", 20, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Create new DB file", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.tFilePath.Size = new System.Drawing.Size(321, 26);
            this.tFilePath.StyleController = this.layoutControl1;
            this.tFilePath.TabIndex = 4;
            this.tFilePath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
            this.tFilePath.EditValueChanged += new System.EventHandler(this.ServerTxt_EditValueChanged);
            // 
            // tServer
            // 
            this.tServer.Location = new System.Drawing.Point(2, 116);
            this.tServer.Name = "tServer";
            this.tServer.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tServer.Properties.Appearance.Options.UseFont = true;
            this.tServer.Properties.AutoHeight = false;
            this.tServer.Size = new System.Drawing.Size(321, 26);
            this.tServer.StyleController = this.layoutControl1;
            this.tServer.TabIndex = 3;
            this.tServer.EditValueChanged += new System.EventHandler(this.ServerTxt_EditValueChanged);
            // 
            // ddServer
            // 
            this.ddServer.EnterMoveNextControl = true;
            this.ddServer.Location = new System.Drawing.Point(2, 68);
            this.ddServer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddServer.Name = "ddServer";
            this.ddServer.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.ddServer.Properties.Appearance.Options.UseFont = true;
            this.ddServer.Properties.AutoHeight = false;
            editorButtonImageOptions3.Image = Common_DbSpecification.Properties.Resources.Tik;
            this.ddServer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.ddServer.Properties.NullText = "";
            this.ddServer.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.ddServer.Size = new System.Drawing.Size(321, 26);
            this.ddServer.StyleController = this.layoutControl1;
            this.ddServer.TabIndex = 2;
            this.ddServer.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ddServer_ButtonClick);
            this.ddServer.EditValueChanged += new System.EventHandler(this.ServerTxt_EditValueChanged);
            // 
            // ddProvider
            // 
            this.ddProvider.EnterMoveNextControl = true;
            this.ddProvider.Location = new System.Drawing.Point(2, 20);
            this.ddProvider.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddProvider.Name = "ddProvider";
            this.ddProvider.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ddProvider.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.ddProvider.Properties.Appearance.Options.UseBackColor = true;
            this.ddProvider.Properties.Appearance.Options.UseFont = true;
            this.ddProvider.Properties.AutoHeight = false;
            this.ddProvider.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddProvider.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 23, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.ddProvider.Properties.NullText = "";
            this.ddProvider.Size = new System.Drawing.Size(321, 26);
            this.ddProvider.StyleController = this.layoutControl1;
            this.ddProvider.TabIndex = 0;
            this.ddProvider.EditValueChanged += new System.EventHandler(this.ddDataSource_EditValueChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciServerLookup,
            this.layoutControlItem2,
            this.lciServerTxt,
            this.lciSourceFile,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(325, 206);
            this.Root.TextVisible = false;
            // 
            // lciServerLookup
            // 
            this.lciServerLookup.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.lciServerLookup.AppearanceItemCaption.Options.UseForeColor = true;
            this.lciServerLookup.Control = this.ddServer;
            this.lciServerLookup.Location = new System.Drawing.Point(0, 48);
            this.lciServerLookup.MaxSize = new System.Drawing.Size(0, 48);
            this.lciServerLookup.MinSize = new System.Drawing.Size(54, 48);
            this.lciServerLookup.Name = "lciServerLookup";
            this.lciServerLookup.Size = new System.Drawing.Size(325, 48);
            this.lciServerLookup.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciServerLookup.Text = "Server";
            this.lciServerLookup.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciServerLookup.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciServerLookup.TextSize = new System.Drawing.Size(32, 13);
            this.lciServerLookup.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.layoutControlItem2.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutControlItem2.Control = this.ddProvider;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 48);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(70, 48);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(325, 48);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Text = "Data Provider";
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(66, 13);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // lciServerTxt
            // 
            this.lciServerTxt.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.lciServerTxt.AppearanceItemCaption.Options.UseForeColor = true;
            this.lciServerTxt.Control = this.tServer;
            this.lciServerTxt.Location = new System.Drawing.Point(0, 96);
            this.lciServerTxt.MaxSize = new System.Drawing.Size(0, 48);
            this.lciServerTxt.MinSize = new System.Drawing.Size(54, 48);
            this.lciServerTxt.Name = "lciServerTxt";
            this.lciServerTxt.Size = new System.Drawing.Size(325, 48);
            this.lciServerTxt.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciServerTxt.Text = "Server";
            this.lciServerTxt.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciServerTxt.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciServerTxt.TextSize = new System.Drawing.Size(32, 13);
            this.lciServerTxt.TextToControlDistance = 5;
            this.lciServerTxt.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciSourceFile
            // 
            this.lciSourceFile.AppearanceItemCaption.ForeColor = System.Drawing.Color.DimGray;
            this.lciSourceFile.AppearanceItemCaption.Options.UseForeColor = true;
            this.lciSourceFile.Control = this.tFilePath;
            this.lciSourceFile.Location = new System.Drawing.Point(0, 144);
            this.lciSourceFile.MaxSize = new System.Drawing.Size(0, 48);
            this.lciSourceFile.MinSize = new System.Drawing.Size(56, 48);
            this.lciSourceFile.Name = "lciSourceFile";
            this.lciSourceFile.Size = new System.Drawing.Size(325, 48);
            this.lciSourceFile.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSourceFile.Text = "Source File";
            this.lciSourceFile.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciSourceFile.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciSourceFile.TextSize = new System.Drawing.Size(52, 13);
            this.lciSourceFile.TextToControlDistance = 5;
            this.lciSourceFile.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 192);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(325, 14);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // bwFillServerList
            // 
            this.bwFillServerList.WorkerReportsProgress = true;
            this.bwFillServerList.WorkerSupportsCancellation = true;
            this.bwFillServerList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_fillServer_DoWork);
            this.bwFillServerList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_fillServer_RunWorkerCompleted);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // ucProvider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucProvider";
            this.Size = new System.Drawing.Size(325, 206);
            this.Load += new System.EventHandler(this.ucProvider_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddProvider.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerLookup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerTxt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSourceFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.LookUpEdit ddServer;
        private DevExpress.XtraEditors.LookUpEdit ddProvider;
        private DevExpress.XtraLayout.LayoutControlItem lciServerLookup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.TextEdit tServer;
        private DevExpress.XtraLayout.LayoutControlItem lciServerTxt;
        private System.ComponentModel.BackgroundWorker bwFillServerList;
        private DevExpress.XtraEditors.ButtonEdit tFilePath;
        private DevExpress.XtraLayout.LayoutControlItem lciSourceFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
