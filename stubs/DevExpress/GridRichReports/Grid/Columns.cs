// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraGrid.Columns): only the members the project
// calls.
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        /// <summary>
        /// AllowEdit, AllowFocus and ReadOnly are only stored. The stub's grid is read-only and any
        /// column's cells can take the focus, unlike the XtraGrid, where a column that allows
        /// editing lets the user edit its cells.
        /// </summary>
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
    }

    /// <summary>How a column formats its values for display.</summary>
    public class GridColumnDisplayFormat
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }
    }

    public class GridColumnImageOptions
    {
        public Size SvgImageSize { get; set; }
    }

    /// <summary>A column of a view: shows the FieldName property of each row.</summary>
    public class GridColumn : Component
    {
        string caption = "", fieldName = "";
        bool visible;
        int visibleIndex = -1, width = 75;
        ColumnSortOrder sortOrder = ColumnSortOrder.None;

        internal ColumnView View { get; set; }

        public string Name { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public GridColumnDisplayFormat DisplayFormat { get; } = new GridColumnDisplayFormat();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public GridColumnImageOptions ImageOptions { get; } = new GridColumnImageOptions();

        public string Caption
        {
            get => caption;
            set { caption = value; View?.ColumnsChanged(); }
        }

        public string FieldName
        {
            get => fieldName;
            set { fieldName = value; View?.ColumnsChanged(); }
        }

        /// <summary>Setting it true puts a column without a position at the end.</summary>
        public bool Visible
        {
            get => visible && visibleIndex >= 0;
            set
            {
                visible = value;
                if (value && visibleIndex < 0)
                    visibleIndex = View?.Columns.Count ?? 0;
                View?.ColumnsChanged();
            }
        }

        /// <summary>The position among the shown columns; a negative one hides the column.</summary>
        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value; visible = value >= 0; View?.ColumnsChanged(); }
        }

        public int Width
        {
            get => width;
            set { width = value; View?.ColumnsChanged(); }
        }

        /// <summary>Sorting by a column adds it after the view's other sort columns.</summary>
        public ColumnSortOrder SortOrder
        {
            get => sortOrder;
            set
            {
                if (sortOrder == value)
                    return;
                sortOrder = value;
                View?.SortOrderChanged(this);
            }
        }

        internal void SetSortOrder(ColumnSortOrder order) => sortOrder = order;
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }
}
