/*
 * MediatR request carrying a release-access id, an administrator actor and a nullable source, and
 * returning no value.
 */
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record DeleteApplicationReleaseAccessCommand(
    long ApplicationReleaseAccessId,
    string AdministratorActor,
    string? AdministratorSource) : IRequest;
