/*
 * Contract with one method passing an integer medium id to implementers.
 */
namespace PeldeRex.Interfaces
{
    public interface IInfWithMedium
    {
        void _SetMediumId(int mediumId);
    }
}
