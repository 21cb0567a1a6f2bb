/*
 * Adds client operations beyond the common repository: a password change, a credential token
 * lookup by username, and fetching either a client or just its id by GUID.
 */
using LicensingAPI_Logic.Client_Logic.Commands;
using LicensingAPI_Logic.Client_Logic.Dto;
using LicensingAPI_Logic.Entities;
using RhoLogic.Interfaces;

namespace LicensingAPI_Logic.Interfaces
{
    public interface IClient_Repository : ICommonRepository<Client>
    {
        Task ChangePassword(ChangePasswordCommand request);
        Task<CredentialsToken> GetCredentialTokenForPassword(string username);
        Task<Client> GetByGuid(string guid);
        Task<int> GetClientIdByGuid(string guid);
    }
}
