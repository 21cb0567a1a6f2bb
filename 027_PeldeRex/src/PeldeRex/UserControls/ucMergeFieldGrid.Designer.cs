namespace PeldeRex.UserControls {
    partial class ucMergeFieldGrid {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            ddEntity = new DevExpress.XtraGrid.GridControl();
            gvEntity = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)ddEntity).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvEntity).BeginInit();
            SuspendLayout();
            // 
            // ddEntity
            // 
            ddEntity.Dock = DockStyle.Fill;
            ddEntity.Location = new Point(0, 0);
            ddEntity.MainView = gvEntity;
            ddEntity.Name = "ddEntity";
            ddEntity.Size = new Size(793, 687);
            ddEntity.TabIndex = 8;
            ddEntity.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvEntity });
            // 
            // gvEntity
            // 
            gvEntity.Appearance.GroupRow.BackColor = SystemColors.ControlDarkDark;
            gvEntity.Appearance.GroupRow.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point);
            gvEntity.Appearance.GroupRow.ForeColor = Color.White;
            gvEntity.Appearance.GroupRow.Options.UseBackColor = true;
            gvEntity.Appearance.GroupRow.Options.UseFont = true;
            gvEntity.Appearance.GroupRow.Options.UseForeColor = true;
            gvEntity.Appearance.GroupRow.Options.UseTextOptions = true;
            gvEntity.Appearance.GroupRow.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gvEntity.Appearance.HeaderPanel.Options.UseTextOptions = true;
            gvEntity.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gvEntity.Appearance.Row.Options.UseTextOptions = true;
            gvEntity.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gvEntity.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn1, gridColumn2 });
            gvEntity.GridControl = ddEntity;
            gvEntity.GroupCount = 1;
            gvEntity.GroupFormat = "{1} {2}";
            gvEntity.GroupRowHeight = 25;
            gvEntity.Name = "gvEntity";
            gvEntity.OptionsCustomization.AllowGroup = false;
            gvEntity.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.False;
            gvEntity.OptionsFind.Condition = DevExpress.Data.Filtering.FilterCondition.Contains;
            gvEntity.OptionsFind.SearchInPreview = true;
            gvEntity.OptionsScrollAnnotations.ShowFocusedRow = DevExpress.Utils.DefaultBoolean.False;
            gvEntity.OptionsView.ShowAutoFilterRow = true;
            gvEntity.OptionsView.ShowColumnHeaders = false;
            gvEntity.OptionsView.ShowDetailButtons = false;
            gvEntity.OptionsView.ShowGroupPanel = false;
            gvEntity.OptionsView.ShowGroupPanelColumnsAsSingleRow = true;
            gvEntity.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gvEntity.OptionsView.ShowIndicator = false;
            gvEntity.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            gvEntity.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(gridColumn2, DevExpress.Data.ColumnSortOrder.Ascending), new DevExpress.XtraGrid.Columns.GridColumnSortInfo(gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending) });
            gvEntity.FocusedRowChanged += gvEntity_FocusedRowChanged;
            gvEntity.DoubleClick += gvEntity_DoubleClick;
            // 
            // gridColumn1
            // 
            gridColumn1.Caption = "Field";
            gridColumn1.FieldName = "CalculatedNameWithoutCategory";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.OptionsColumn.AllowEdit = false;
            gridColumn1.OptionsColumn.AllowFocus = false;
            gridColumn1.OptionsColumn.ReadOnly = true;
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            gridColumn2.Caption = "Category";
            gridColumn2.FieldName = "Category";
            gridColumn2.Name = "gridColumn2";
            gridColumn2.OptionsColumn.AllowEdit = false;
            gridColumn2.OptionsColumn.AllowFocus = false;
            gridColumn2.OptionsColumn.ReadOnly = true;
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 1;
            // 
            // ucMergeFieldGrid
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ddEntity);
            Name = "ucMergeFieldGrid";
            Size = new Size(793, 687);
            ((System.ComponentModel.ISupportInitialize)ddEntity).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvEntity).EndInit();
            ResumeLayout(false);
        }

        #endregion
        public DevExpress.XtraGrid.GridControl ddEntity;
        protected DevExpress.XtraGrid.Views.Grid.GridView gvEntity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
    }
}
