/*
 * Three carrier modes, Email, SMS and Letter, implicitly numbered zero to two.
 */
namespace PeldeRex
{
    public enum FollowUpCarrierMode
    {
        Email,
        SMS,
        Letter
    }
}
