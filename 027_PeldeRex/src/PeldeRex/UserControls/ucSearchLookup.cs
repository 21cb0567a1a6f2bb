namespace PeldeRex.UserControls
{
    using DevExpress.XtraEditors;
    using PeldeRex.EventHandlers;

    /// <summary>
    /// Describes generic searchLookup
    /// </summary>
    /// <seealso cref="XtraUserControl" />
    public partial class ucSearchLookup: XtraUserControl, PeldeRex.Interfaces.IMediatorContainer
    {

    }
}
