/*
 * Outcomes of a connection test, with extra names mapped onto the same four values.
 */
namespace GarmeVo
{
    public enum ConnectionTestResultEnum
    {
        ServerConnectionFailed = 0,
        ServerOKDbFailed = 1,
        Successfull = 2,
        Unknown = 3,
        // Names callers (004, 027) use for the same results.
        Success = Successfull,
        Connected = Successfull,
        ConnectionCompleted = Successfull,
        NotExistDatabase = ServerOKDbFailed,
        ServerConnectionOnly = ServerOKDbFailed
    }

}
