using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;

namespace PeldeRex.UserControls {
    partial class ucProgressLog {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcState;
        private DevExpress.XtraGrid.Columns.GridColumn gcLogTxt;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraGrid.Columns.GridColumn gcTime;
        private DevExpress.XtraEditors.LabelControl lProgressDes3;
        private DevExpress.XtraEditors.LabelControl lProgressDes2;
        private DevExpress.XtraEditors.LabelControl lProgressDes1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl2;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl3;
        private DevExpress.XtraEditors.LabelControl lTitle;
        private DevExpress.XtraEditors.SimpleButton comStop;
        private DevExpress.XtraLayout.LayoutControlItem lciStop;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciProgress3;
        private DevExpress.XtraLayout.LayoutControlItem lciProgress2;
        private DevExpress.XtraLayout.LayoutControlItem lciProgress1;
        private DevExpress.XtraLayout.LayoutControlItem lciProgressDes1;
        private DevExpress.XtraLayout.LayoutControlItem lciProgressDes2;
        private DevExpress.XtraLayout.LayoutControlItem lciProgressDes3;
        private DevExpress.XtraLayout.LayoutControlGroup lcgProgress1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgProgress2;
        private DevExpress.XtraLayout.LayoutControlGroup lcgProgress3;
        private DevExpress.XtraEditors.SimpleButton comClose;
        private DevExpress.XtraLayout.LayoutControlItem lciCloseBtn;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
        private DevExpress.XtraLayout.LayoutControlGroup lcgStop;
        private DevExpress.Utils.ImageCollection imageCollection1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucProgressLog));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.comClose = new DevExpress.XtraEditors.SimpleButton();
            this.lProgressDes3 = new DevExpress.XtraEditors.LabelControl();
            this.lProgressDes2 = new DevExpress.XtraEditors.LabelControl();
            this.lProgressDes1 = new DevExpress.XtraEditors.LabelControl();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.progressBarControl2 = new DevExpress.XtraEditors.ProgressBarControl();
            this.progressBarControl3 = new DevExpress.XtraEditors.ProgressBarControl();
            this.lTitle = new DevExpress.XtraEditors.LabelControl();
            this.comStop = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.gcLogTxt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCloseBtn = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcgProgress3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciProgress3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgressDes3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgProgress2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciProgress2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgressDes2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgProgress1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciProgress1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgressDes1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcgStop = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciStop = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCloseBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgProgress3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgressDes3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgProgress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgressDes2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgProgress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgressDes1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.comClose);
            this.layoutControl1.Controls.Add(this.lProgressDes3);
            this.layoutControl1.Controls.Add(this.lProgressDes2);
            this.layoutControl1.Controls.Add(this.lProgressDes1);
            this.layoutControl1.Controls.Add(this.progressBarControl1);
            this.layoutControl1.Controls.Add(this.progressBarControl2);
            this.layoutControl1.Controls.Add(this.progressBarControl3);
            this.layoutControl1.Controls.Add(this.lTitle);
            this.layoutControl1.Controls.Add(this.comStop);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1902, 476, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1124, 787);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // comClose
            // 
            this.comClose.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.comClose.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.comClose.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comClose.ImageOptions.SvgImage")));
            this.comClose.Location = new System.Drawing.Point(1091, 2);
            this.comClose.Name = "comClose";
            this.comClose.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            this.comClose.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.comClose.Size = new System.Drawing.Size(31, 31);
            this.comClose.StyleController = this.layoutControl1;
            this.comClose.TabIndex = 0;
            this.comClose.Click += new System.EventHandler(this.comClose_Click);
            // 
            // lProgressDes3
            // 
            this.lProgressDes3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lProgressDes3.Location = new System.Drawing.Point(736, 772);
            this.lProgressDes3.Name = "lProgressDes3";
            this.lProgressDes3.Size = new System.Drawing.Size(386, 13);
            this.lProgressDes3.StyleController = this.layoutControl1;
            this.lProgressDes3.TabIndex = 1;
            this.lProgressDes3.Text = "lProgressDes3";
            // 
            // lProgressDes2
            // 
            this.lProgressDes2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lProgressDes2.Location = new System.Drawing.Point(736, 755);
            this.lProgressDes2.Name = "lProgressDes2";
            this.lProgressDes2.Size = new System.Drawing.Size(386, 13);
            this.lProgressDes2.StyleController = this.layoutControl1;
            this.lProgressDes2.TabIndex = 1;
            this.lProgressDes2.Text = "lProgressDes2";
            // 
            // lProgressDes1
            // 
            this.lProgressDes1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lProgressDes1.Location = new System.Drawing.Point(736, 738);
            this.lProgressDes1.Name = "lProgressDes1";
            this.lProgressDes1.Size = new System.Drawing.Size(386, 13);
            this.lProgressDes1.StyleController = this.layoutControl1;
            this.lProgressDes1.TabIndex = 1;
            this.lProgressDes1.Text = "lProgressDes1";
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Location = new System.Drawing.Point(177, 738);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Size = new System.Drawing.Size(555, 13);
            this.progressBarControl1.StyleController = this.layoutControl1;
            this.progressBarControl1.TabIndex = 1;
            // 
            // progressBarControl2
            // 
            this.progressBarControl2.Location = new System.Drawing.Point(177, 755);
            this.progressBarControl2.Name = "progressBarControl2";
            this.progressBarControl2.Size = new System.Drawing.Size(555, 13);
            this.progressBarControl2.StyleController = this.layoutControl1;
            this.progressBarControl2.TabIndex = 1;
            // 
            // progressBarControl3
            // 
            this.progressBarControl3.Location = new System.Drawing.Point(177, 772);
            this.progressBarControl3.Name = "progressBarControl3";
            this.progressBarControl3.Size = new System.Drawing.Size(555, 13);
            this.progressBarControl3.StyleController = this.layoutControl1;
            this.progressBarControl3.TabIndex = 1;
            // 
            // lTitle
            // 
            this.lTitle.Appearance.Font = new System.Drawing.Font("Calibri", 14F, System.Drawing.FontStyle.Bold);
            this.lTitle.Appearance.Options.UseFont = true;
            this.lTitle.Appearance.Options.UseTextOptions = true;
            this.lTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lTitle.Location = new System.Drawing.Point(2, 2);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(1085, 31);
            this.lTitle.StyleController = this.layoutControl1;
            this.lTitle.TabIndex = 1;
            this.lTitle.Text = "labelControl1";
            // 
            // comStop
            // 
            this.comStop.Appearance.Font = new System.Drawing.Font("Tahoma", 9.5F);
            this.comStop.Appearance.Options.UseFont = true;
            this.comStop.Appearance.Options.UseTextOptions = true;
            this.comStop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.comStop.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comStop.ImageOptions.SvgImage")));
            this.comStop.Location = new System.Drawing.Point(2, 734);
            this.comStop.Name = "comStop";
            this.comStop.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
            this.comStop.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.comStop.Size = new System.Drawing.Size(81, 51);
            this.comStop.StyleController = this.layoutControl1;
            this.comStop.TabIndex = 3;
            this.comStop.Text = "Stop";
            this.comStop.Click += new System.EventHandler(this.comStop_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(2, 38);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.gridControl1.Size = new System.Drawing.Size(1120, 692);
            this.gridControl1.TabIndex = 2;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 9F);
            this.gridView1.Appearance.Row.Options.UseFont = true;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcState,
            this.gcLogTxt,
            this.gcTime});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowColumnHeaders = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.RowHeight = 32;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcTime, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gcState
            // 
            this.gcState.Caption = "gridColumn1";
            this.gcState.ColumnEdit = this.repositoryItemImageComboBox1;
            this.gcState.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.gcState.Name = "gcState";
            this.gcState.OptionsColumn.AllowEdit = false;
            this.gcState.OptionsColumn.AllowFocus = false;
            this.gcState.OptionsColumn.AllowSize = false;
            this.gcState.OptionsColumn.FixedWidth = true;
            this.gcState.OptionsColumn.ReadOnly = true;
            this.gcState.OptionsColumn.ShowCaption = false;
            this.gcState.Visible = true;
            this.gcState.VisibleIndex = 0;
            this.gcState.Width = 40;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.Appearance.Options.UseTextOptions = true;
            this.repositoryItemImageComboBox1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemImageComboBox1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)((((((((((((((((DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis | DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.OK) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Plus) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Strikeout) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Redo) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Remove) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Up) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Down) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Next) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Search) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Delete) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Close) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Cancel) 
            | DevExpress.XtraEditors.Controls.ButtonPredefines.Options))))});
            this.repositoryItemImageComboBox1.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemImageComboBox1.HtmlImages = this.imageCollection1;
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 1, 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 2, 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 3, 3)});
            this.repositoryItemImageComboBox1.LargeImages = this.imageCollection1;
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.ReadOnly = true;
            this.repositoryItemImageComboBox1.ShowToolTipForTrimmedText = DevExpress.Utils.DefaultBoolean.False;
            this.repositoryItemImageComboBox1.SmallImages = this.imageCollection1;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageSize = new System.Drawing.Size(24, 24);
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "info_32x32.png");
            this.imageCollection1.Images.SetKeyName(1, "checkbox_32x32.png");
            this.imageCollection1.Images.SetKeyName(2, "warning_32x32.png");
            this.imageCollection1.Images.SetKeyName(3, "close_32x32.png");
            // 
            // gcLogTxt
            // 
            this.gcLogTxt.Caption = "gridColumn2";
            this.gcLogTxt.Name = "gcLogTxt";
            this.gcLogTxt.OptionsColumn.AllowEdit = false;
            this.gcLogTxt.OptionsColumn.AllowFocus = false;
            this.gcLogTxt.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcLogTxt.OptionsColumn.ReadOnly = true;
            this.gcLogTxt.OptionsColumn.ShowCaption = false;
            this.gcLogTxt.Visible = true;
            this.gcLogTxt.VisibleIndex = 1;
            this.gcLogTxt.Width = 986;
            // 
            // gcTime
            // 
            this.gcTime.Caption = "gridColumn1";
            this.gcTime.DisplayFormat.FormatString = "HH:mm s";
            this.gcTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcTime.Name = "gcTime";
            this.gcTime.OptionsColumn.AllowEdit = false;
            this.gcTime.OptionsColumn.AllowFocus = false;
            this.gcTime.OptionsColumn.FixedWidth = true;
            this.gcTime.OptionsColumn.ReadOnly = true;
            this.gcTime.OptionsColumn.ShowCaption = false;
            this.gcTime.Visible = true;
            this.gcTime.VisibleIndex = 2;
            this.gcTime.Width = 80;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.lciCloseBtn,
            this.simpleSeparator1,
            this.layoutControlGroup1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(1124, 787);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 36);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1124, 696);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lTitle;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(21, 27);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(1089, 35);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // lciCloseBtn
            // 
            this.lciCloseBtn.Control = this.comClose;
            this.lciCloseBtn.Location = new System.Drawing.Point(1089, 0);
            this.lciCloseBtn.MaxSize = new System.Drawing.Size(35, 35);
            this.lciCloseBtn.MinSize = new System.Drawing.Size(35, 35);
            this.lciCloseBtn.Name = "lciCloseBtn";
            this.lciCloseBtn.Size = new System.Drawing.Size(35, 35);
            this.lciCloseBtn.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCloseBtn.TextSize = new System.Drawing.Size(0, 0);
            this.lciCloseBtn.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 35);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(1124, 1);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgProgress3,
            this.lcgProgress2,
            this.lcgProgress1,
            this.emptySpaceItem1,
            this.lcgStop});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 732);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1124, 55);
            // 
            // lcgProgress3
            // 
            this.lcgProgress3.GroupBordersVisible = false;
            this.lcgProgress3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciProgress3,
            this.lciProgressDes3});
            this.lcgProgress3.Location = new System.Drawing.Point(106, 38);
            this.lcgProgress3.Name = "lcgProgress3";
            this.lcgProgress3.Size = new System.Drawing.Size(1018, 17);
            // 
            // lciProgress3
            // 
            this.lciProgress3.Control = this.progressBarControl3;
            this.lciProgress3.Location = new System.Drawing.Point(0, 0);
            this.lciProgress3.MaxSize = new System.Drawing.Size(0, 17);
            this.lciProgress3.MinSize = new System.Drawing.Size(123, 17);
            this.lciProgress3.Name = "lciProgress3";
            this.lciProgress3.Size = new System.Drawing.Size(628, 17);
            this.lciProgress3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProgress3.TextSize = new System.Drawing.Size(57, 13);
            // 
            // lciProgressDes3
            // 
            this.lciProgressDes3.Control = this.lProgressDes3;
            this.lciProgressDes3.Location = new System.Drawing.Point(628, 0);
            this.lciProgressDes3.MaxSize = new System.Drawing.Size(390, 17);
            this.lciProgressDes3.MinSize = new System.Drawing.Size(390, 17);
            this.lciProgressDes3.Name = "lciProgressDes3";
            this.lciProgressDes3.Size = new System.Drawing.Size(390, 17);
            this.lciProgressDes3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProgressDes3.TextSize = new System.Drawing.Size(0, 0);
            this.lciProgressDes3.TextVisible = false;
            // 
            // lcgProgress2
            // 
            this.lcgProgress2.GroupBordersVisible = false;
            this.lcgProgress2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciProgress2,
            this.lciProgressDes2});
            this.lcgProgress2.Location = new System.Drawing.Point(106, 21);
            this.lcgProgress2.Name = "lcgProgress2";
            this.lcgProgress2.Size = new System.Drawing.Size(1018, 17);
            // 
            // lciProgress2
            // 
            this.lciProgress2.Control = this.progressBarControl2;
            this.lciProgress2.Location = new System.Drawing.Point(0, 0);
            this.lciProgress2.MaxSize = new System.Drawing.Size(0, 17);
            this.lciProgress2.MinSize = new System.Drawing.Size(123, 17);
            this.lciProgress2.Name = "lciProgress2";
            this.lciProgress2.Size = new System.Drawing.Size(628, 17);
            this.lciProgress2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProgress2.TextSize = new System.Drawing.Size(57, 13);
            // 
            // lciProgressDes2
            // 
            this.lciProgressDes2.Control = this.lProgressDes2;
            this.lciProgressDes2.Location = new System.Drawing.Point(628, 0);
            this.lciProgressDes2.MaxSize = new System.Drawing.Size(390, 17);
            this.lciProgressDes2.MinSize = new System.Drawing.Size(390, 17);
            this.lciProgressDes2.Name = "lciProgressDes2";
            this.lciProgressDes2.Size = new System.Drawing.Size(390, 17);
            this.lciProgressDes2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProgressDes2.TextSize = new System.Drawing.Size(0, 0);
            this.lciProgressDes2.TextVisible = false;
            // 
            // lcgProgress1
            // 
            this.lcgProgress1.GroupBordersVisible = false;
            this.lcgProgress1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciProgress1,
            this.lciProgressDes1});
            this.lcgProgress1.Location = new System.Drawing.Point(106, 4);
            this.lcgProgress1.Name = "lcgProgress1";
            this.lcgProgress1.Size = new System.Drawing.Size(1018, 17);
            // 
            // lciProgress1
            // 
            this.lciProgress1.Control = this.progressBarControl1;
            this.lciProgress1.Location = new System.Drawing.Point(0, 0);
            this.lciProgress1.MaxSize = new System.Drawing.Size(0, 17);
            this.lciProgress1.MinSize = new System.Drawing.Size(123, 17);
            this.lciProgress1.Name = "lciProgress1";
            this.lciProgress1.Size = new System.Drawing.Size(628, 17);
            this.lciProgress1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProgress1.TextSize = new System.Drawing.Size(57, 13);
            // 
            // lciProgressDes1
            // 
            this.lciProgressDes1.Control = this.lProgressDes1;
            this.lciProgressDes1.Location = new System.Drawing.Point(628, 0);
            this.lciProgressDes1.MaxSize = new System.Drawing.Size(390, 17);
            this.lciProgressDes1.MinSize = new System.Drawing.Size(390, 17);
            this.lciProgressDes1.Name = "lciProgressDes1";
            this.lciProgressDes1.Size = new System.Drawing.Size(390, 17);
            this.lciProgressDes1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProgressDes1.TextSize = new System.Drawing.Size(0, 0);
            this.lciProgressDes1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(106, 0);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 4);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 4);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(1018, 4);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgStop
            // 
            this.lcgStop.GroupBordersVisible = false;
            this.lcgStop.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleSeparator2,
            this.emptySpaceItem3,
            this.lciStop,
            this.emptySpaceItem2});
            this.lcgStop.Location = new System.Drawing.Point(0, 0);
            this.lcgStop.Name = "lcgStop";
            this.lcgStop.Size = new System.Drawing.Size(106, 55);
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(95, 0);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(1, 55);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(96, 0);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(10, 55);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciStop
            // 
            this.lciStop.Control = this.comStop;
            this.lciStop.Location = new System.Drawing.Point(0, 0);
            this.lciStop.MaxSize = new System.Drawing.Size(85, 55);
            this.lciStop.MinSize = new System.Drawing.Size(85, 55);
            this.lciStop.Name = "lciStop";
            this.lciStop.Size = new System.Drawing.Size(85, 55);
            this.lciStop.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciStop.TextSize = new System.Drawing.Size(0, 0);
            this.lciStop.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(85, 0);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 55);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ucProgressLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucProgressLog";
            this.Size = new System.Drawing.Size(1124, 787);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCloseBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgProgress3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgressDes3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgProgress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgressDes2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgProgress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgressDes1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
