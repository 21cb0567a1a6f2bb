/*
 * MediatR command carrying a client id and a new password; its handler passes the whole command to
 * the repository's ChangePassword and returns that task.
 */
using LicensingAPI_Logic.Interfaces;
using MediatR;

namespace LicensingAPI_Logic.Client_Logic.Commands;

/// <summary>
/// Sets a new password for one client.
/// </summary>
public class ChangePasswordCommand() : IRequest
{
    public int ClientId { get; set; }
    public string Password { get; set; } = "";

    public class ChangePasswordCommandHandler(IClient_Repository repository) : IRequestHandler<ChangePasswordCommand>
    {
        public Task Handle(ChangePasswordCommand request, CancellationToken cancellationToken)
        {
            return repository.ChangePassword(request);
        }
    }
}
