/*
 * Moves focus in a DevExpress TileView or WinExplorerView to the row whose id column holds a given
 * value. The column name and id come from an IBaseClass or from the arguments. Unlike
 * GridViewHelper, selection is not touched; only the focused row changes.
 */
using EltaVik.Interfaces;
using static EltaVik.CommonMethods;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraGrid.Columns;

namespace PeldeRex.Helpers
{
    public static class TileViewHelper
    {
        public static void NavigateToObjectById(IBaseClass obj, TileView gv)
        {
            var idColName = obj.GetBaseClassIdColumnName();
            var idValue = obj.GetBaseClassId();

            int rowHandle = gv.LocateByValue(idColName, idValue);
            gv.FocusedRowHandle = rowHandle;
        }
        public static void NavigateToObjectById(string idColName, int idValue, TileView gv)
        {
            int rowHandle = gv.LocateByValue(idColName, idValue);
            gv.FocusedRowHandle = rowHandle;
        }

        public static void NavigateToObjectById(string idColName, int idValue, DevExpress.XtraGrid.Views.WinExplorer.WinExplorerView gv)
        {
            int rowHandle = gv.LocateByValue(idColName, idValue);
            gv.FocusedRowHandle = rowHandle;
        }
    }
}
