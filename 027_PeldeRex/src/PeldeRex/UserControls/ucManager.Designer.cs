using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace PeldeRex.UserControls
{
    partial class ucManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
                clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
                clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;
                autoRefreshHubId = "";
                _ = clientRefresherComponent.StopConnect();
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucManager));
            barManager1 = new BarManager(components);
            bar1 = new Bar();
            comSave = new BarButtonItem();
            comCancel = new BarButtonItem();
            ComDelete = new BarButtonItem();
            bar3 = new Bar();
            barStaticItem1 = new BarStaticItem();
            tCreationDate = new BarStaticItem();
            barStaticItem3 = new BarStaticItem();
            tCreatedBy = new BarEditItem();
            riddCreatedBy = new RepositoryItemLookUpEdit();
            barStaticItem5 = new BarStaticItem();
            tModificationDate = new BarStaticItem();
            barStaticItem7 = new BarStaticItem();
            tModifiedBy = new BarEditItem();
            riddModifiedBy = new RepositoryItemLookUpEdit();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            barEditItem1 = new BarEditItem();
            repositoryItemColorEdit1 = new RepositoryItemColorEdit();
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            ddEntity = new GridControl();
            gvEntity = new GridView();
            cShowColors = new CheckBox();
            comNew = new SimpleButton();
            popupMenu1 = new DevExpress.XtraBars.PopupMenu(components);
            ((ISupportInitialize)barManager1).BeginInit();
            ((ISupportInitialize)riddCreatedBy).BeginInit();
            ((ISupportInitialize)riddModifiedBy).BeginInit();
            ((ISupportInitialize)repositoryItemColorEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((ISupportInitialize)splitContainerControl1).BeginInit();
            ((ISupportInitialize)splitContainerControl1.Panel1).BeginInit();
            splitContainerControl1.Panel1.SuspendLayout();
            ((ISupportInitialize)splitContainerControl1.Panel2).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((ISupportInitialize)ddEntity).BeginInit();
            ((ISupportInitialize)gvEntity).BeginInit();
            ((ISupportInitialize)popupMenu1).BeginInit();
            SuspendLayout();
            // 
            // barManager1
            // 
            barManager1.Bars.AddRange(new Bar[] { bar1, bar3 });
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new BarItem[] { comSave, comCancel, ComDelete, barStaticItem1, barStaticItem3, tCreationDate, barStaticItem5, barStaticItem7, tModificationDate, tCreatedBy, tModifiedBy, barEditItem1 });
            barManager1.MaxItemId = 18;
            barManager1.RepositoryItems.AddRange(new RepositoryItem[] { riddCreatedBy, repositoryItemTextEdit1, riddModifiedBy, repositoryItemColorEdit1 });
            barManager1.StatusBar = bar3;
            // 
            // bar1
            // 
            bar1.BarName = "Tools";
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = BarDockStyle.Top;
            bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(BarLinkUserDefines.PaintStyle, comSave, BarItemPaintStyle.CaptionGlyph), new LinkPersistInfo(BarLinkUserDefines.PaintStyle, comCancel, BarItemPaintStyle.CaptionGlyph), new LinkPersistInfo(BarLinkUserDefines.PaintStyle, ComDelete, "", true, true, true, 0, null, BarItemPaintStyle.CaptionGlyph) });
            bar1.Text = "Tools";
            // 
            // comSave
            // 
            comSave.Caption = "&Save";
            comSave.Enabled = false;
            comSave.Id = 0;
            comSave.ImageOptions.SvgImage = (SvgImage)resources.GetObject("comSave.ImageOptions.SvgImage");
            comSave.ItemShortcut = new BarShortcut((Keys.Control | Keys.S));
            comSave.Name = "comSave";
            comSave.ItemClick += comSave_ItemClick;
            // 
            // comCancel
            // 
            comCancel.Caption = "&Cancel";
            comCancel.Enabled = false;
            comCancel.Id = 1;
            comCancel.ImageOptions.SvgImage = (SvgImage)resources.GetObject("comCancel.ImageOptions.SvgImage");
            comCancel.ItemShortcut = new BarShortcut((Keys.Control | Keys.Z));
            comCancel.Name = "comCancel";
            comCancel.ItemClick += comCancel_ItemClick;
            // 
            // ComDelete
            // 
            ComDelete.Caption = "&Delete";
            ComDelete.Enabled = false;
            ComDelete.Id = 2;
            ComDelete.ImageOptions.SvgImage = (SvgImage)resources.GetObject("ComDelete.ImageOptions.SvgImage");
            ComDelete.ItemShortcut = new BarShortcut((Keys.Control | Keys.D));
            ComDelete.Name = "ComDelete";
            ComDelete.ItemClick += ComDelete_ItemClick;
            // 
            // bar3
            // 
            bar3.BarName = "Status bar";
            bar3.CanDockStyle = BarCanDockStyle.Bottom;
            bar3.DockCol = 0;
            bar3.DockRow = 0;
            bar3.DockStyle = BarDockStyle.Bottom;
            bar3.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(barStaticItem1), new LinkPersistInfo(tCreationDate), new LinkPersistInfo(barStaticItem3), new LinkPersistInfo(BarLinkUserDefines.Width, tCreatedBy, "", false, true, true, 110), new LinkPersistInfo(barStaticItem5, true), new LinkPersistInfo(tModificationDate), new LinkPersistInfo(barStaticItem7), new LinkPersistInfo(BarLinkUserDefines.Width, tModifiedBy, "", false, true, true, 130) });
            bar3.OptionsBar.AllowQuickCustomization = false;
            bar3.OptionsBar.DrawDragBorder = false;
            bar3.OptionsBar.UseWholeRow = true;
            bar3.Text = "Status bar";
            // 
            // barStaticItem1
            // 
            barStaticItem1.Border = BorderStyles.NoBorder;
            barStaticItem1.Caption = "Created at";
            barStaticItem1.Id = 3;
            barStaticItem1.Name = "barStaticItem1";
            // 
            // tCreationDate
            // 
            tCreationDate.Border = BorderStyles.NoBorder;
            tCreationDate.Caption = "10-02-2020";
            tCreationDate.Id = 6;
            tCreationDate.Name = "tCreationDate";
            // 
            // barStaticItem3
            // 
            barStaticItem3.Border = BorderStyles.NoBorder;
            barStaticItem3.Caption = "by";
            barStaticItem3.Id = 5;
            barStaticItem3.Name = "barStaticItem3";
            // 
            // tCreatedBy
            // 
            tCreatedBy.Caption = "barEditItem1";
            tCreatedBy.Edit = riddCreatedBy;
            tCreatedBy.Enabled = false;
            tCreatedBy.Id = 13;
            tCreatedBy.Name = "tCreatedBy";
            // 
            // riddCreatedBy
            // 
            riddCreatedBy.Appearance.BackColor = System.Drawing.Color.Transparent;
            riddCreatedBy.Appearance.ForeColor = System.Drawing.Color.Maroon;
            riddCreatedBy.Appearance.Options.UseBackColor = true;
            riddCreatedBy.Appearance.Options.UseForeColor = true;
            riddCreatedBy.AutoHeight = false;
            riddCreatedBy.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            riddCreatedBy.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo, "", -1, false, false, false, new EditorButtonImageOptions(), new DevExpress.Utils.KeyShortcut(Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            riddCreatedBy.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            riddCreatedBy.DisplayMember = "EmployeeName";
            riddCreatedBy.Name = "riddCreatedBy";
            riddCreatedBy.NullText = "";
            riddCreatedBy.ValueMember = "UserId";
            // 
            // barStaticItem5
            // 
            barStaticItem5.Border = BorderStyles.NoBorder;
            barStaticItem5.Caption = "Modified at";
            barStaticItem5.Id = 7;
            barStaticItem5.Name = "barStaticItem5";
            // 
            // tModificationDate
            // 
            tModificationDate.Border = BorderStyles.NoBorder;
            tModificationDate.Caption = "11-02-2020";
            tModificationDate.Id = 10;
            tModificationDate.Name = "tModificationDate";
            // 
            // barStaticItem7
            // 
            barStaticItem7.Border = BorderStyles.NoBorder;
            barStaticItem7.Caption = "by";
            barStaticItem7.Id = 9;
            barStaticItem7.Name = "barStaticItem7";
            // 
            // tModifiedBy
            // 
            tModifiedBy.Caption = "barEditItem1";
            tModifiedBy.Edit = riddModifiedBy;
            tModifiedBy.Enabled = false;
            tModifiedBy.Id = 15;
            tModifiedBy.Name = "tModifiedBy";
            // 
            // riddModifiedBy
            // 
            riddModifiedBy.Appearance.BackColor = System.Drawing.Color.Transparent;
            riddModifiedBy.Appearance.ForeColor = System.Drawing.Color.Maroon;
            riddModifiedBy.Appearance.Options.UseBackColor = true;
            riddModifiedBy.Appearance.Options.UseForeColor = true;
            riddModifiedBy.AutoHeight = false;
            riddModifiedBy.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            riddModifiedBy.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo, "", -1, false, false, false, new EditorButtonImageOptions(), new DevExpress.Utils.KeyShortcut(Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            riddModifiedBy.DisplayMember = "EmployeeName";
            riddModifiedBy.Name = "riddModifiedBy";
            riddModifiedBy.NullText = "";
            riddModifiedBy.ValueMember = "UserId";
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new Size(860, 24);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 511);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new Size(860, 22);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 24);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new Size(0, 487);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(860, 24);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new Size(0, 487);
            // 
            // barEditItem1
            // 
            barEditItem1.Caption = "Color";
            barEditItem1.Edit = repositoryItemColorEdit1;
            barEditItem1.Id = 16;
            barEditItem1.Name = "barEditItem1";
            barEditItem1.EditValueChanged += barEditItem1_EditValueChanged;
            // 
            // repositoryItemColorEdit1
            // 
            repositoryItemColorEdit1.AutoHeight = false;
            repositoryItemColorEdit1.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
            repositoryItemColorEdit1.NullColor = System.Drawing.Color.Empty;
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = DockStyle.Fill;
            splitContainerControl1.Location = new Point(0, 24);
            splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            splitContainerControl1.Panel1.Controls.Add(ddEntity);
            splitContainerControl1.Panel1.Controls.Add(cShowColors);
            splitContainerControl1.Panel1.Controls.Add(comNew);
            splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new Size(860, 487);
            splitContainerControl1.SplitterPosition = 253;
            splitContainerControl1.TabIndex = 4;
            // 
            // ddEntity
            // 
            ddEntity.Dock = DockStyle.Fill;
            ddEntity.Location = new Point(0, 0);
            ddEntity.MainView = gvEntity;
            ddEntity.Name = "ddEntity";
            ddEntity.Size = new Size(253, 437);
            ddEntity.TabIndex = 0;
            ddEntity.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvEntity });
            ddEntity.KeyDown += LeftPanelKeyDown;
            ddEntity.MouseClick += ddEntity_MouseClick;
            // 
            // gvEntity
            // 
            gvEntity.GridControl = ddEntity;
            gvEntity.Name = "gvEntity";
            gvEntity.OptionsFind.Condition = DevExpress.Data.Filtering.FilterCondition.Contains;
            gvEntity.OptionsFind.SearchInPreview = true;
            gvEntity.OptionsView.ShowAutoFilterRow = true;
            gvEntity.OptionsView.ShowGroupPanel = false;
            gvEntity.RowStyle += gvEntity_RowStyle;
            gvEntity.FocusedRowObjectChanged += gvEntity_FocusedRowObjectChanged;
            gvEntity.BeforeLeaveRow += gvEntity_BeforeLeaveRow;
            gvEntity.MouseUp += gvEntity_MouseUp;
            // 
            // cShowColors
            // 
            cShowColors.AutoSize = true;
            cShowColors.Dock = DockStyle.Bottom;
            cShowColors.Location = new Point(0, 437);
            cShowColors.Name = "cShowColors";
            cShowColors.Size = new Size(253, 17);
            cShowColors.TabIndex = 2;
            cShowColors.Text = "Show Colors";
            cShowColors.UseVisualStyleBackColor = true;
            // 
            // comNew
            // 
            comNew.Dock = DockStyle.Bottom;
            comNew.ImageOptions.SvgImage = (SvgImage)resources.GetObject("comNew.ImageOptions.SvgImage");
            comNew.Location = new Point(0, 454);
            comNew.Name = "comNew";
            comNew.Size = new Size(253, 33);
            comNew.TabIndex = 1;
            comNew.Text = "&New";
            comNew.Click += comNew_Click;
            comNew.KeyDown += LeftPanelKeyDown;
            // 
            // popupMenu1
            // 
            popupMenu1.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(barEditItem1) });
            popupMenu1.Manager = barManager1;
            popupMenu1.Name = "popupMenu1";
            // 
            // ucManager
            // 
            Appearance.BorderColor = System.Drawing.Color.Red;
            Appearance.Options.UseBorderColor = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(splitContainerControl1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "ucManager";
            Size = new Size(860, 533);
            KeyDown += FrmManager_KeyDown;
            ((ISupportInitialize)barManager1).EndInit();
            ((ISupportInitialize)riddCreatedBy).EndInit();
            ((ISupportInitialize)riddModifiedBy).EndInit();
            ((ISupportInitialize)repositoryItemColorEdit1).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((ISupportInitialize)splitContainerControl1.Panel1).EndInit();
            splitContainerControl1.Panel1.ResumeLayout(false);
            splitContainerControl1.Panel1.PerformLayout();
            ((ISupportInitialize)splitContainerControl1.Panel2).EndInit();
            ((ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((ISupportInitialize)ddEntity).EndInit();
            ((ISupportInitialize)gvEntity).EndInit();
            ((ISupportInitialize)popupMenu1).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private BarManager barManager1;
        private Bar bar1;
        protected BarButtonItem comSave;
        protected BarButtonItem comCancel;
        protected BarButtonItem ComDelete;
        private Bar bar3;
        private BarStaticItem barStaticItem1;
        private BarStaticItem barStaticItem3;
        private BarStaticItem tCreationDate;
        private BarStaticItem barStaticItem5;
        private BarStaticItem barStaticItem7;
        private BarStaticItem tModificationDate;
        protected BarDockControl barDockControlTop;
        protected BarDockControl barDockControlBottom;
        protected BarDockControl barDockControlLeft;
        protected BarDockControl barDockControlRight;
        protected RepositoryItemLookUpEdit riddCreatedBy;
        protected RepositoryItemLookUpEdit riddModifiedBy;
        private BarEditItem tCreatedBy;
        private BarEditItem tModifiedBy;
        protected SplitContainerControl splitContainerControl1;
        public GridControl ddEntity;
        protected GridView gvEntity;
        protected SimpleButton comNew;
        protected RepositoryItemTextEdit repositoryItemTextEdit1;
        protected BarEditItem barEditItem1;
        protected RepositoryItemColorEdit repositoryItemColorEdit1;
        protected PopupMenu popupMenu1;
        protected CheckBox cShowColors;
    }
}
