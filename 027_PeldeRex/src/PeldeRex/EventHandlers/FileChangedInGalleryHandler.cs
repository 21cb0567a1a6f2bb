/*
 * Delegate type whose handlers receive a sender and FileAddedToGalleryArgs.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void FileChangedInGalleryHandler(object sender, FileAddedToGalleryArgs e);
}
