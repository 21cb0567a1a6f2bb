/*
 * Contract for a subscriber group identity, held as one string Guid.
 */
namespace ElveTia
{
    public interface IBaseSubscriberGroupIdentifier
    {

        string Guid { get; set; }
    }
}
