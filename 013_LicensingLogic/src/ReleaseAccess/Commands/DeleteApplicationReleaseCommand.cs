/*
 * MediatR request carrying a release id, an administrator actor and a nullable source, and
 * returning no value.
 */
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record DeleteApplicationReleaseCommand(
    long ApplicationReleaseId,
    string AdministratorActor,
    string? AdministratorSource) : IRequest;
