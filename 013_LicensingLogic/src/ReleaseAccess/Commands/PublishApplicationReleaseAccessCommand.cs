/*
 * MediatR request wrapping one ApplicationReleasePublishRequest; its handler must return an
 * ApplicationReleaseAccess.
 */
using Licensing_Domain.ReleaseAccess;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record PublishApplicationReleaseAccessCommand(
    ApplicationReleasePublishRequest Request) : IRequest<ApplicationReleaseAccess>;
