using DevExpress.XtraEditors;

namespace PeldeRex.UserControls
{
    /// <summary>
    /// Check list of the database names (ucDbServerSpecification): items come from DataSource,
    /// the checked ones are read back through CheckedItems.
    /// </summary>
    public class ucCheckList : CheckedListBoxControl
    {
    }
}
