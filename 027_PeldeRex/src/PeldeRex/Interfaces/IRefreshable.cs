/*
 * Contract for types that refresh asynchronously through _Refresh, returning a Task.
 */
using System.Threading.Tasks;

namespace PeldeRex.Interfaces
{
    public interface IRefreshable
    {
        Task _Refresh();
    }
}
