/*
 * Contract exposing a settable _Filled boolean flag on implementing types.
 */
namespace PeldeRex.Interfaces
{
    public interface IHasFilledFlag
    {
        bool _Filled { get; set; }
    }
}
