/*
 * Moves a DevExpress GridView's focus and selection to the row whose id column holds a given
 * value. The column name and id come either from an IBaseClass or from the arguments.
 */
using EltaVik.Interfaces;
using static EltaVik.CommonMethods;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace PeldeRex.Helpers
{
    public static class GridViewHelper
    {
        public static void NavigateToObjectById(IBaseClass obj, GridView gv)
        {
            var idColName = obj.GetBaseClassIdColumnName();
            var idValue = obj.GetBaseClassId();

            // The located handle is used as returned. Selection is cleared before SelectRow, so
            // only that row stays selected.
            int rowHandle = gv.LocateByValue(idColName, idValue);
            gv.FocusedRowHandle = rowHandle;
            gv.ClearSelection();
            gv.SelectRow(rowHandle);
        }
        public static void NavigateToObjectById(string idColName, int idValue, GridView gv)
        {
            int rowHandle = gv.LocateByValue(idColName, idValue);
            gv.FocusedRowHandle = rowHandle;
            gv.ClearSelection();
            gv.SelectRow(rowHandle);
        }
    }
}
