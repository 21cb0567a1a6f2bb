using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace PeldeRex.Frames
{
    partial class FrmManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BarManager barManager1;

        private Bar bar1;
        private Bar bar3;

        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        private BarButtonItem comSave;
        private BarButtonItem comCancel;
        private BarButtonItem ComDelete;
        private SplitContainerControl splitContainerControl1;
        GridControl ddEntity;
        private GridView gvEntity;

        private BarStaticItem barStaticItem1;
        private BarStaticItem barStaticItem3;

        private BarStaticItem tCreationDate;
        private BarStaticItem barStaticItem5;
        private BarStaticItem barStaticItem7;
        private BarStaticItem tModificationDate;
        private SimpleButton comNew;
        private BarEditItem tCreatedBy;
        private RepositoryItemLookUpEdit riddCreatedBy;
        private BarEditItem tModifiedBy;
        private RepositoryItemLookUpEdit riddModifiedBy;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private BarEditItem barEditItem1;
        private RepositoryItemColorEdit repositoryItemColorEdit1;
        private PopupMenu popupMenu1;
        private System.Windows.Forms.CheckBox cShowColors;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmManager));
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.comSave = new DevExpress.XtraBars.BarButtonItem();
            this.comCancel = new DevExpress.XtraBars.BarButtonItem();
            this.ComDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.tCreationDate = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.tCreatedBy = new DevExpress.XtraBars.BarEditItem();
            this.riddCreatedBy = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.barStaticItem5 = new DevExpress.XtraBars.BarStaticItem();
            this.tModificationDate = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem7 = new DevExpress.XtraBars.BarStaticItem();
            this.tModifiedBy = new DevExpress.XtraBars.BarEditItem();
            this.riddModifiedBy = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ddEntity = new DevExpress.XtraGrid.GridControl();
            this.gvEntity = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cShowColors = new System.Windows.Forms.CheckBox();
            this.comNew = new DevExpress.XtraEditors.SimpleButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riddCreatedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riddModifiedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.comSave,
            this.comCancel,
            this.ComDelete,
            this.barStaticItem1,
            this.barStaticItem3,
            this.tCreationDate,
            this.barStaticItem5,
            this.barStaticItem7,
            this.tModificationDate,
            this.tCreatedBy,
            this.tModifiedBy,
            this.barEditItem1});
            this.barManager1.MaxItemId = 17;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riddCreatedBy,
            this.repositoryItemTextEdit1,
            this.riddModifiedBy,
            this.repositoryItemColorEdit1});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.comSave, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.comCancel, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.ComDelete, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar1.Text = "Tools";
            // 
            // comSave
            // 
            this.comSave.Caption = "&Save";
            this.comSave.Enabled = false;
            this.comSave.Id = 0;
            this.comSave.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comSave.ImageOptions.SvgImage")));
            this.comSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
            this.comSave.Name = "comSave";
            this.comSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.comSave_ItemClick);
            // 
            // comCancel
            // 
            this.comCancel.Caption = "&Cancel";
            this.comCancel.Enabled = false;
            this.comCancel.Id = 1;
            this.comCancel.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comCancel.ImageOptions.SvgImage")));
            this.comCancel.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control));
            this.comCancel.Name = "comCancel";
            this.comCancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.comCancel_ItemClick);
            // 
            // ComDelete
            // 
            this.ComDelete.Caption = "&Delete";
            this.ComDelete.Enabled = false;
            this.ComDelete.Id = 2;
            this.ComDelete.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("ComDelete.ImageOptions.SvgImage")));
            this.ComDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control));
            this.ComDelete.Name = "ComDelete";
            this.ComDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ComDelete_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.tCreationDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem3),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.tCreatedBy, "", false, true, true, 110),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem5, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tModificationDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem7),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.tModifiedBy, "", false, true, true, 130)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem1.Caption = "Created at";
            this.barStaticItem1.Id = 3;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // tCreationDate
            // 
            this.tCreationDate.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tCreationDate.Caption = "10-02-2020";
            this.tCreationDate.Id = 6;
            this.tCreationDate.Name = "tCreationDate";
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem3.Caption = "by";
            this.barStaticItem3.Id = 5;
            this.barStaticItem3.Name = "barStaticItem3";
            // 
            // tCreatedBy
            // 
            this.tCreatedBy.Caption = "barEditItem1";
            this.tCreatedBy.Edit = this.riddCreatedBy;
            this.tCreatedBy.Enabled = false;
            this.tCreatedBy.Id = 13;
            this.tCreatedBy.Name = "tCreatedBy";
            // 
            // riddCreatedBy
            // 
            this.riddCreatedBy.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.riddCreatedBy.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.riddCreatedBy.Appearance.Options.UseBackColor = true;
            this.riddCreatedBy.Appearance.Options.UseForeColor = true;
            this.riddCreatedBy.AutoHeight = false;
            this.riddCreatedBy.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.riddCreatedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.riddCreatedBy.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.riddCreatedBy.DisplayMember = "EmployeeName";
            this.riddCreatedBy.Name = "riddCreatedBy";
            this.riddCreatedBy.NullText = "";
            this.riddCreatedBy.ValueMember = "UserId";
            // 
            // barStaticItem5
            // 
            this.barStaticItem5.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem5.Caption = "Modified at";
            this.barStaticItem5.Id = 7;
            this.barStaticItem5.Name = "barStaticItem5";
            // 
            // tModificationDate
            // 
            this.tModificationDate.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tModificationDate.Caption = "11-02-2020";
            this.tModificationDate.Id = 10;
            this.tModificationDate.Name = "tModificationDate";
            // 
            // barStaticItem7
            // 
            this.barStaticItem7.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem7.Caption = "by";
            this.barStaticItem7.Id = 9;
            this.barStaticItem7.Name = "barStaticItem7";
            // 
            // tModifiedBy
            // 
            this.tModifiedBy.Caption = "barEditItem1";
            this.tModifiedBy.Edit = this.riddModifiedBy;
            this.tModifiedBy.Enabled = false;
            this.tModifiedBy.Id = 15;
            this.tModifiedBy.Name = "tModifiedBy";
            // 
            // riddModifiedBy
            // 
            this.riddModifiedBy.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.riddModifiedBy.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.riddModifiedBy.Appearance.Options.UseBackColor = true;
            this.riddModifiedBy.Appearance.Options.UseForeColor = true;
            this.riddModifiedBy.AutoHeight = false;
            this.riddModifiedBy.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.riddModifiedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, false, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.riddModifiedBy.DisplayMember = "EmployeeName";
            this.riddModifiedBy.Name = "riddModifiedBy";
            this.riddModifiedBy.NullText = "";
            this.riddModifiedBy.ValueMember = "UserId";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(862, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 513);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(862, 22);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 489);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(862, 24);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 489);
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "Color";
            this.barEditItem1.Edit = this.repositoryItemColorEdit1;
            this.barEditItem1.Id = 16;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            // 
            // repositoryItemColorEdit1
            // 
            this.repositoryItemColorEdit1.AutoHeight = false;
            this.repositoryItemColorEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.ddEntity);
            this.splitContainerControl1.Panel1.Controls.Add(this.cShowColors);
            this.splitContainerControl1.Panel1.Controls.Add(this.comNew);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(862, 489);
            this.splitContainerControl1.SplitterPosition = 253;
            this.splitContainerControl1.TabIndex = 4;
            // 
            // ddEntity
            // 
            this.ddEntity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddEntity.Location = new System.Drawing.Point(0, 0);
            this.ddEntity.MainView = this.gvEntity;
            this.ddEntity.Name = "ddEntity";
            this.ddEntity.Size = new System.Drawing.Size(253, 439);
            this.ddEntity.TabIndex = 0;
            this.ddEntity.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvEntity});
            this.ddEntity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LeftPanelKeyDown);
            this.ddEntity.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ddEntity_MouseClick);
            // 
            // gvEntity
            // 
            this.gvEntity.GridControl = this.ddEntity;
            this.gvEntity.Name = "gvEntity";
            this.gvEntity.OptionsFind.Condition = DevExpress.Data.Filtering.FilterCondition.Contains;
            this.gvEntity.OptionsFind.SearchInPreview = true;
            this.gvEntity.OptionsView.ShowAutoFilterRow = true;
            this.gvEntity.OptionsView.ShowGroupPanel = false;
            this.gvEntity.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvEntity_RowStyle);
            this.gvEntity.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gvEntity_FocusedRowObjectChanged);
            this.gvEntity.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gvEntity_BeforeLeaveRow);
            this.gvEntity.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvEntity_MouseUp);
            // 
            // cShowColors
            // 
            this.cShowColors.AutoSize = true;
            this.cShowColors.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cShowColors.Location = new System.Drawing.Point(0, 439);
            this.cShowColors.Name = "cShowColors";
            this.cShowColors.Size = new System.Drawing.Size(253, 17);
            this.cShowColors.TabIndex = 2;
            this.cShowColors.Text = "Show Colors";
            this.cShowColors.UseVisualStyleBackColor = true;
            // 
            // comNew
            // 
            this.comNew.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.comNew.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comNew.ImageOptions.SvgImage")));
            this.comNew.Location = new System.Drawing.Point(0, 456);
            this.comNew.Name = "comNew";
            this.comNew.Size = new System.Drawing.Size(253, 33);
            this.comNew.TabIndex = 1;
            this.comNew.Text = "&New";
            this.comNew.Click += new System.EventHandler(this.comNew_Click);
            this.comNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LeftPanelKeyDown);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem1)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // FrmManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 535);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "FrmManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmManager_FormClosing);
            this.Load += new System.EventHandler(this.FrmManager_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmManager_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riddCreatedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riddModifiedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            this.splitContainerControl1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ddEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
