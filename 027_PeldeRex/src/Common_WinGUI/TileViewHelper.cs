/*
 * Focuses the row in a DevExpress tile view or WinExplorer view whose id column equals a given
 * value, read from an entity or passed directly.
 */
using Common_AppLayer.Interfaces;

using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraGrid.Views.WinExplorer;

using static Common_DbSpecificationAppLayer.GenericRepositoryImplementation;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class TileViewHelper
        {
            /// <summary>
            /// Unlike the grid helper, only the focused row changes; the selection is left alone.
            /// </summary>
            public static void NavigateToObjectById(IBaseClass obj, TileView gv)
            {
                
                var fieldName = GetBaseClassIdColumnName(obj);
                var fieldValue = GetBaseClassId(obj);
                int rowHandle = gv.LocateByValue(fieldName, fieldValue);
                gv.FocusedRowHandle = rowHandle;
            }

            public static void NavigateToObjectById(string idColName, int idValue, TileView gv)
            {
                int rowHandle = gv.LocateByValue(idColName, idValue);
                gv.FocusedRowHandle = rowHandle;
            }
            /// <summary>
            /// WinExplorerView version of the same lookup by id column.
            /// </summary>
            public static void NavigateToObjectById(string idColName, int idValue, WinExplorerView gv)
            {
                int rowHandle = gv.LocateByValue(idColName, idValue);
                gv.FocusedRowHandle = rowHandle;
            }
        }
    }
}
