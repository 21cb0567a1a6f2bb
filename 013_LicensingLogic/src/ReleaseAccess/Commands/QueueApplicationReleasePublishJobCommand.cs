/*
 * MediatR request that carries one ApplicationReleasePublishRequest; sending it yields an
 * ApplicationReleasePublishJob from its handler.
 */
using Licensing_Domain.ReleaseAccess;

using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record QueueApplicationReleasePublishJobCommand(ApplicationReleasePublishRequest Request)
    : IRequest<ApplicationReleasePublishJob>;
