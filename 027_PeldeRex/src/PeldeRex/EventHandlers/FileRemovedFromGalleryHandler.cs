/*
 * Delegate type pairing a sender with FileRemovedFromGalleryArgs for event handlers.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void FileRemovedFromGalleryHandler(object sender, FileRemovedFromGalleryArgs e);
}
