/*
 * MediatR request that resolves the private ClickOnce channel for an application and one release
 * platform, answered as a release access record.
 */
using MediatR;
using Licensing_Domain.ReleaseAccess;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed record ResolvePrivateClickOnceChannelQuery(
    int ApplicationId,
    ApplicationReleasePlatform Platform)
    : IRequest<ApplicationReleaseAccess>;
