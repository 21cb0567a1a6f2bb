/*
 * Shows merge fields in a read-only grid, grouped and sorted by category, and reports the user's
 * choice to the host through two events. FillList binds the list. A change of focus stores the
 * focused row as the selection and raises _SelectedMergeFieldChanged. A double click raises
 * _MergeFieldDoubleClicked. Setting _SelectedMergeField moves focus by MergeFieldKey while the
 * loading flag is up, so a selection made by code raises no change event.
 */
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using EltaVik.Tokens;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PeldeRex.UserControls {
    public partial class ucMergeFieldGrid : DevExpress.XtraEditors.XtraUserControl {
        public ucMergeFieldGrid() { InitializeComponent(); }

        public void FillList(List<MergeFieldAttribute> _dataSource) {
            ddEntity.DataSource = _dataSource;
        }

        private void gvEntity_DoubleClick(object sender, EventArgs e) {
            var ds = gvEntity.GetFocusedRow();
            // A null focused row leaves the event unraised, so listeners only hear about double
            // clicks on data rows.
            if (ds == null) return;
            var mfa = (MergeFieldAttribute)ds;
            _MergeFieldDoubleClicked?.Invoke(this, EventArgs.Empty);
        }

        List<MergeFieldAttribute> dataSource = new();
        public event EventHandler? _SelectedMergeFieldChanged, _MergeFieldDoubleClicked;

        MergeFieldAttribute? selectedMergeField;
        public MergeFieldAttribute? _SelectedMergeField {
            get => selectedMergeField;
            set {

                // Null is ignored, so the previous selection and focus stay as they were.
                if (value == null) return;
                loading = true;

                selectedMergeField = value;
                var i = gvEntity.LocateByValue(nameof(MergeFieldAttribute.MergeFieldKey), value.MergeFieldKey);
                gvEntity.FocusedRowHandle = i;
                gvEntity.ClearSelection();
                gvEntity.SelectRow(i);
                loading = false;
            }
        }

        bool loading;
        private void gvEntity_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            // Set only inside the _SelectedMergeField setter, so focus moved by code neither
            // overwrites selectedMergeField nor notifies listeners.
            if (loading) return;
            var ds = gvEntity.GetFocusedRow();
            if (ds == null) return;
            selectedMergeField = (MergeFieldAttribute)ds;
            _SelectedMergeFieldChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void ExpandAllGroups() {
            gvEntity.ExpandAllGroups();
        }

    }
}
