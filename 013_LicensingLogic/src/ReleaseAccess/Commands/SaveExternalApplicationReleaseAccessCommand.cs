/*
 * MediatR request that wraps one ApplicationReleaseExternalRequest; sending it yields an
 * ApplicationReleaseAccess from its handler.
 */
using Licensing_Domain.ReleaseAccess;

using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record SaveExternalApplicationReleaseAccessCommand(
    ApplicationReleaseExternalRequest Request)
    : IRequest<ApplicationReleaseAccess>;
