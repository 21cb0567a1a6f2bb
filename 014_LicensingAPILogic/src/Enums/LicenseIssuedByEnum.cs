/*
 * Records whether a license was issued by the client or by an admin.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum LicenseIssuedByEnum
    {
        Client = 1,
        Admin = 2
    }
}
