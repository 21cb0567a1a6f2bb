/*
 * MediatR request that wraps one ApplicationReleaseAccessUpdateRequest; sending it yields an
 * ApplicationReleaseAccess from its handler.
 */
using Licensing_Domain.ReleaseAccess;

using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record UpdateApplicationReleaseAccessCommand(
    ApplicationReleaseAccessUpdateRequest Request)
    : IRequest<ApplicationReleaseAccess>;
