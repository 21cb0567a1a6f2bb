/*
 * Internal contract with one method switching auto refresh on or off by flag.
 */
namespace PeldeRex.Interfaces
{
    interface IAutoRefreshable
    {
        void ToggleAutoRefresh(bool turnOn);
    }
}
