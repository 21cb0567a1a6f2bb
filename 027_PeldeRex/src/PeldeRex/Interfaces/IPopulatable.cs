/*
 * Contract for types that fill themselves asynchronously through _Populate, returning a Task.
 */
using System.Threading.Tasks;

namespace PeldeRex.Interfaces
{
    public interface IPopulatable
    {
        Task _Populate();
    }
}
