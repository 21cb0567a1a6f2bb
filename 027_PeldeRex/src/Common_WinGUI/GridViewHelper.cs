/*
 * Moves focus and selection in a DevExpress grid view to the row whose id column holds a given
 * value, read either from an entity or passed directly.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class GridViewHelper
        {
            public static void NavigateToObjectById(Common_AppLayer.Interfaces.IBaseClass obj, GridView gv)
            {
                var fieldName = Common_DbSpecificationAppLayer.GenericRepositoryImplementation.GetBaseClassIdColumnName(obj);
                var fieldValue = Common_DbSpecificationAppLayer.GenericRepositoryImplementation.GetBaseClassId(obj);
                // The located handle is used as is for focus and selection, and the previous
                // selection is cleared before the row is selected.
                int rowHandle = gv.LocateByValue(fieldName, fieldValue);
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
}
