// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraGrid.Views.*): only the members the project
// calls. A view reads its grid control's data source into rows (sorted by its sort columns), shows
// them in the control's DataGridView and keeps the focused row, whose handle is the row's index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int focusedRowHandle, object row)
        {
            FocusedRowHandle = focusedRowHandle;
            Row = row;
        }

        public int FocusedRowHandle { get; }
        public object Row { get; }
    }

    public class RowAllowEventArgs : EventArgs
    {
        public RowAllowEventArgs(int rowHandle, bool allow)
        {
            RowHandle = rowHandle;
            Allow = allow;
        }

        public int RowHandle { get; }
        public bool Allow { get; set; }
    }

    public class ColumnViewOptionsFind
    {
        public FilterCondition Condition { get; set; }
        public bool SearchInPreview { get; set; }
    }

    public class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                if (gridControl == value)
                    return;
                gridControl = value;
                if (value != null)
                    Attach(value.Grid);
            }
        }

        public event MouseEventHandler MouseUp;
        public event EventHandler DoubleClick;

        internal virtual void Attach(DataGridView grid)
        {
            grid.MouseUp += (s, e) => { if (IsShown) MouseUp?.Invoke(this, e); };
            grid.DoubleClick += (s, e) => { if (IsShown) DoubleClick?.Invoke(this, e); };
        }

        /// <summary>Whether this view is the one its grid control shows.</summary>
        internal bool IsShown => gridControl != null && gridControl.MainView == this;

        public void BeginInit() { }

        public virtual void EndInit() { }
    }

    public class ColumnView : BaseView
    {
        /// <summary>
        /// A row's handle here is its index in the sorted list, so sorting changes it. In the
        /// XtraGrid, a data row's handle is its index in the data source, and sorting changes only
        /// its visible index.
        /// </summary>
        List<object> rows = new List<object>();
        int focusedRowHandle = GridControl.InvalidRowHandle;
        object focusedRow;
        int updateDepth;
        bool syncing;

        public ColumnView()
        {
            Columns = new GridCollection<GridColumn>(OnColumnsCollectionChanged);
            SortInfo = new GridCollection<GridColumnSortInfo>(OnSortInfoChanged);
        }

        public GridCollection<GridColumn> Columns { get; }
        public GridCollection<GridColumnSortInfo> SortInfo { get; }
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event RowAllowEventHandler BeforeLeaveRow;

        DataGridView Grid => IsShown ? GridControl.Grid : null;

        public int RowCount => rows.Count;

        /// <summary>
        /// Moving the focus raises BeforeLeaveRow, whose handlers may keep it; a handle outside the
        /// rows leaves no row focused.
        /// </summary>
        public int FocusedRowHandle
        {
            get => focusedRowHandle;
            set
            {
                if (!IsValidRowHandle(value))
                    value = GridControl.InvalidRowHandle;
                if (value == focusedRowHandle)
                    return;
                if (!RaiseBeforeLeaveRow())
                    return;
                ChangeFocus(value);
            }
        }

        public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? rows[rowHandle] : null;

        public object GetFocusedRow() => GetRow(focusedRowHandle);

        /// <summary>The handle of the first row whose field equals the value, else InvalidRowHandle.</summary>
        public int LocateByValue(string fieldName, object value)
        {
            for (int i = 0; i < rows.Count; i++)
                if (ValuesEqual(GetFieldValue(rows[i], fieldName), value))
                    return i;
            return GridControl.InvalidRowHandle;
        }

        public void SelectRow(int rowHandle)
        {
            if (Grid != null && IsValidRowHandle(rowHandle))
                Grid.Rows[rowHandle].Selected = true;
        }

        public void ClearSelection()
        {
            Grid?.ClearSelection();
        }

        public void BeginDataUpdate()
        {
            updateDepth++;
        }

        /// <summary>Reads the data source again once every BeginDataUpdate is ended.</summary>
        public void EndDataUpdate()
        {
            if (updateDepth > 0)
                updateDepth--;
            RefreshData();
        }

        public override void EndInit()
        {
            RefreshData();
        }

        bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;

        bool RaiseBeforeLeaveRow()
        {
            if (!IsValidRowHandle(focusedRowHandle))
                return true;
            var e = new RowAllowEventArgs(focusedRowHandle, true);
            BeforeLeaveRow?.Invoke(this, e);
            return e.Allow;
        }

        void ChangeFocus(int rowHandle)
        {
            int previous = focusedRowHandle;
            object previousRow = focusedRow;
            focusedRowHandle = rowHandle;
            focusedRow = GetRow(rowHandle);
            SyncCurrentCell();
            if (previous != rowHandle)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, rowHandle));
            if (!ReferenceEquals(previousRow, focusedRow))
                FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(rowHandle, focusedRow));
        }

        /// <summary>
        /// Reads the rows from the grid control's data source and sorts them. The focus stays on its
        /// handle while that handle has a row, else moves to the first row.
        /// </summary>
        internal void RefreshData()
        {
            if (updateDepth > 0 || GridControl == null || !IsShown)
                return;
            var list = new List<object>();
            object source = GridControl.DataSource;
            if (source is IListSource listSource)
                source = listSource.GetList();
            if (source is IEnumerable items)
                foreach (var item in items)
                    list.Add(item);
            rows = Sort(list);

            ApplyOptions(Grid);
            ShowRows();
            int target = focusedRow != null ? rows.IndexOf(focusedRow) : -1;
            if (target < 0)
                target = IsValidRowHandle(focusedRowHandle) ? focusedRowHandle : rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            ChangeFocus(target);
        }

        /// <summary>Rebuilds the DataGridView's columns and rows from this view's.</summary>
        void ShowRows()
        {
            var grid = Grid;
            if (grid == null)
                return;
            syncing = true;
            try
            {
                BuildGridColumns(grid);
                grid.RowCount = 0;
                if (grid.Columns.Count > 0)
                    grid.RowCount = rows.Count;
                grid.Invalidate();
            }
            finally
            {
                syncing = false;
            }
        }

        List<object> Sort(List<object> list)
        {
            IOrderedEnumerable<object> ordered = null;
            foreach (var info in SortInfo)
            {
                var column = info.Column;
                Func<object, object> key = column.SortMode == ColumnSortMode.DisplayText
                    ? (Func<object, object>)(row => GetDisplayText(column, row))
                    : row => GetFieldValue(row, column.FieldName);
                ordered = ordered == null ? list.OrderBy(key, ValueComparer.Instance) : ordered.ThenBy(key, ValueComparer.Instance);
            }
            return ordered?.ToList() ?? list;
        }

        void OnSortInfoChanged()
        {
            foreach (var info in SortInfo)
                info.Column.SetSortOrder(info.SortOrder);
            RefreshData();
        }

        internal void SortOrderChanged(GridColumn column)
        {
            var existing = SortInfo.FirstOrDefault(i => i.Column == column);
            if (existing != null)
                SortInfo.Remove(existing);
            if (column.SortOrder != ColumnSortOrder.None)
                SortInfo.Add(new GridColumnSortInfo(column, column.SortOrder));
        }

        void OnColumnsCollectionChanged()
        {
            foreach (var info in SortInfo.Where(i => !Columns.Contains(i.Column)).ToList())
                SortInfo.Remove(info);
            foreach (var column in Columns)
            {
                if (column.View == this)
                    continue;
                column.View = this;
                if (column.SortOrder != ColumnSortOrder.None && !SortInfo.Any(i => i.Column == column))
                    SortInfo.Add(new GridColumnSortInfo(column, column.SortOrder));
            }
            ColumnsChanged();
        }

        internal void ColumnsChanged()
        {
            ShowRows();
            SyncCurrentCell();
        }

        void BuildGridColumns(DataGridView grid)
        {
            grid.Columns.Clear();
            var shown = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            foreach (var column in shown)
            {
                DataGridViewColumn gridColumn = column.ColumnEdit is RepositoryItemImageComboBox
                    ? new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom }
                    : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                gridColumn.HeaderText = column.OptionsColumn.ShowCaption ? column.Caption : "";
                gridColumn.Width = Math.Max(column.Width, 2);
                // Clicking a column header never sorts the rows here. In the XtraGrid, a header
                // click sorts the view by that column.
                gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                gridColumn.Resizable = column.OptionsColumn.AllowSize ? DataGridViewTriState.True : DataGridViewTriState.False;
                gridColumn.Tag = column;
                grid.Columns.Add(gridColumn);
            }
            if (shown.Count > 0)
                grid.Columns[grid.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        internal virtual void ApplyOptions(DataGridView grid) { }

        void SyncCurrentCell()
        {
            var grid = Grid;
            if (grid == null)
                return;
            syncing = true;
            try
            {
                if (IsValidRowHandle(focusedRowHandle) && grid.Columns.Count > 0 && grid.RowCount > focusedRowHandle)
                {
                    grid.CurrentCell = grid.Rows[focusedRowHandle].Cells[0];
                    grid.Rows[focusedRowHandle].Selected = true;
                }
                else
                    grid.CurrentCell = null;
            }
            catch (InvalidOperationException)
            {
                // The DataGridView refuses to move its current cell while it is busy; the focus is still kept here.
            }
            finally
            {
                syncing = false;
            }
        }

        internal override void Attach(DataGridView grid)
        {
            base.Attach(grid);
            grid.CellValueNeeded += (s, e) =>
            {
                if (!IsShown || !IsValidRowHandle(e.RowIndex) || !(grid.Columns[e.ColumnIndex].Tag is GridColumn column))
                    return;
                e.Value = column.ColumnEdit is RepositoryItemImageComboBox imageCombo
                    ? (object)GetImage(imageCombo, GetFieldValue(rows[e.RowIndex], column.FieldName))
                    : GetDisplayText(column, rows[e.RowIndex]);
            };
            grid.CurrentCellChanged += (s, e) =>
            {
                if (syncing || !IsShown)
                    return;
                int rowHandle = grid.CurrentCell?.RowIndex ?? GridControl.InvalidRowHandle;
                if (!IsValidRowHandle(rowHandle) || rowHandle == focusedRowHandle)
                    return;
                // A row the BeforeLeaveRow handlers keep takes the grid's current cell back.
                if (RaiseBeforeLeaveRow())
                    ChangeFocus(rowHandle);
                else
                    grid.BeginInvoke(new Action(SyncCurrentCell));
            };
        }

        internal static object GetFieldValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName))
                return null;
            var property = TypeDescriptor.GetProperties(row).Find(fieldName, false);
            return property?.GetValue(row);
        }

        static bool ValuesEqual(object a, object b)
        {
            if (Equals(a, b))
                return true;
            if (a is IConvertible && b is IConvertible)
            {
                try
                {
                    return Equals(a, Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture));
                }
                catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// The cell text: a lookup column shows the display member of its lookup row; a display
        /// format formats the value.
        /// </summary>
        internal static string GetDisplayText(GridColumn column, object row)
        {
            object value = GetFieldValue(row, column.FieldName);
            if (column.ColumnEdit is RepositoryItemLookUpEdit lookup && lookup.DataSource is IEnumerable lookupRows)
            {
                foreach (var lookupRow in lookupRows)
                    if (ValuesEqual(GetFieldValue(lookupRow, lookup.ValueMember), value))
                        return Convert.ToString(GetFieldValue(lookupRow, lookup.DisplayMember), CultureInfo.CurrentCulture);
            }
            if (value != null && column.DisplayFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(column.DisplayFormat.FormatString))
                return string.Format(CultureInfo.CurrentCulture, "{0:" + column.DisplayFormat.FormatString + "}", value);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        static Image GetImage(RepositoryItemImageComboBox imageCombo, object value)
        {
            foreach (var item in imageCombo.Items)
            {
                if (ValuesEqual(item.Value, value))
                {
                    var images = (imageCombo.SmallImages as ImageCollection)?.Images;
                    return images != null && item.ImageIndex >= 0 && item.ImageIndex < images.Count ? images[item.ImageIndex] : null;
                }
            }
            return null;
        }

        class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                    return x == null ? (y == null ? 0 : -1) : 1;
                if (x.GetType() == y.GetType() && x is IComparable comparable)
                    return comparable.CompareTo(y);
                return string.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        internal GridHitInfo(bool inColumnPanel)
        {
            InColumnPanel = inColumnPanel;
        }

        public bool InColumnPanel { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class GridOptionsView
    {
        /// <summary>
        /// ShowAutoFilterRow and ShowGroupPanel are only stored, and this stub never shows an auto
        /// filter row or a group panel. The XtraGrid's GridView shows the group panel above the
        /// column headers while ShowGroupPanel is true, its default, and shows the auto filter row
        /// while ShowAutoFilterRow is true.
        /// </summary>
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupPanelColumnsAsSingleRow { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
    }

    public class GridOptionsCustomization
    {
        public bool AllowGroup { get; set; } = true;
        public DefaultBoolean AllowMergedGrouping { get; set; } = DefaultBoolean.Default;
    }

    public class GridOptionsScrollAnnotations
    {
        public DefaultBoolean ShowFocusedRow { get; set; } = DefaultBoolean.Default;
    }

    /// <summary>A table view: one grid row per data row, styled by the RowStyle handlers.</summary>
    public class GridView : ColumnView
    {
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsScrollAnnotations OptionsScrollAnnotations { get; } = new GridOptionsScrollAnnotations();

        /// <summary>How many of the first sort columns group the rows; rows keep their sorted order.</summary>
        public int GroupCount { get; set; }
        /// <summary>
        /// GroupCount, GroupFormat and GroupRowHeight are only stored. The rows stay one flat
        /// sorted list with no group rows, unlike the XtraGrid's GridView, which shows a group row
        /// above the rows of each group.
        /// </summary>
        public string GroupFormat { get; set; }
        public int GroupRowHeight { get; set; }
        public int RowHeight { get; set; } = -1;

        public event RowStyleEventHandler RowStyle;

        /// <summary>
        /// The body is empty here, since there are no group rows to expand. The XtraGrid's
        /// ExpandAllGroups expands every group row of the view.
        /// </summary>
        public void ExpandAllGroups() { }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            var grid = GridControl?.Grid;
            return new GridHitInfo(grid != null && grid.HitTest(pt.X, pt.Y).Type == DataGridViewHitTestType.ColumnHeader);
        }

        internal override void ApplyOptions(DataGridView grid)
        {
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            if (RowHeight > 0)
                grid.RowTemplate.Height = RowHeight;
            if (Appearance.Row.Options.UseFont && Appearance.Row.Font != null)
                grid.DefaultCellStyle.Font = Appearance.Row.Font;
        }

        internal override void Attach(DataGridView grid)
        {
            base.Attach(grid);
            grid.CellFormatting += (s, e) =>
            {
                if (!IsShown || e.RowIndex < 0 || RowStyle == null)
                    return;
                // Only the BackColor and ForeColor that the handlers set reach the cells; other
                // appearance settings such as the font are dropped. The XtraGrid draws the row
                // with the whole appearance.
                var appearance = new AppearanceObject();
                RowStyle(this, new RowStyleEventArgs(e.RowIndex, appearance));
                if (!appearance.BackColor.IsEmpty)
                    e.CellStyle.BackColor = appearance.BackColor;
                if (!appearance.ForeColor.IsEmpty)
                    e.CellStyle.ForeColor = appearance.ForeColor;
            };
        }
    }
}

namespace DevExpress.XtraGrid.Views.Tile
{
    /// <summary>
    /// A TileView here shows its rows as plain table rows in the DataGridView, as any ColumnView
    /// does, not as tiles as the XtraGrid's TileView does.
    /// </summary>
    public class TileView : Base.ColumnView { }
}

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    /// <summary>
    /// A WinExplorerView here shows its rows as plain table rows in the DataGridView, not as the
    /// icon and list items that the XtraGrid's WinExplorerView shows.
    /// </summary>
    public class WinExplorerView : Base.ColumnView { }
}
