/*
 * Delegate type pairing a sender with MergeFieldInsertClickedArgs for its handlers.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void MergeFieldInsertClickedHandler(object sender, MergeFieldInsertClickedArgs e);
}
