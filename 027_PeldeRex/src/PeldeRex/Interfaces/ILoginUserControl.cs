/*
 * Generic over user and settings types: exposes clinic id, user id, user object, settings, and
 * asynchronous _Populate.
 */
using System.Threading.Tasks;

namespace PeldeRex.Interfaces
{
    public interface ILoginUserControl<TUSER, T_SETTINGS>
    {
        int _ClinicId { get; set; }
        int _UserId { get; set; }
        TUSER _User { get; set; }
        T_SETTINGS Settings { get; set; }
        Task _Populate();
    }
}
