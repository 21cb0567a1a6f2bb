// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraGrid): only the members the project calls.
// The grid control hosts a DataGridView that its main view fills with the data source's rows.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        Value,
        DisplayText
    }

    /// <summary>A list that the designer code fills with AddRange.</summary>
    public class GridCollection<T> : Collection<T>
    {
        readonly Action changed;

        internal GridCollection(Action changed = null)
        {
            this.changed = changed;
        }

        public void AddRange(T[] items)
        {
            foreach (var item in items)
                Items.Add(item);
            changed?.Invoke();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            changed?.Invoke();
        }
    }

    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        object dataSource;
        BaseView mainView;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                BackgroundColor = System.Drawing.SystemColors.Window
            };
            Grid.KeyDown += (s, e) => OnKeyDown(e);
            Grid.MouseClick += (s, e) => OnMouseClick(e);
            Controls.Add(Grid);
        }

        internal DataGridView Grid { get; }

        public GridCollection<BaseView> ViewCollection { get; } = new GridCollection<BaseView>();
        public GridCollection<RepositoryItem> RepositoryItems { get; } = new GridCollection<RepositoryItem>();

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        /// <summary>The rows shown: a sequence, a list source or null.</summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                (mainView as ColumnView)?.RefreshData();
            }
        }

        /// <summary>Reads the data source again.</summary>
        public void ForceInitialize()
        {
            (mainView as ColumnView)?.RefreshData();
        }

        /// <summary>A control put on the grid (as a loading panel) covers the rows.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != Grid)
                e.Control.BringToFront();
        }

        public void BeginInit() { }

        public void EndInit()
        {
            (mainView as ColumnView)?.RefreshData();
        }
    }
}
