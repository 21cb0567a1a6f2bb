/*
 * MediatR request that bundles an application id, an access kind, the original file name and the
 * package as a Stream; sending it yields an ApplicationReleasePackageInspection from its handler.
 */
using Licensing_Domain.ReleaseAccess;

using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record StageApplicationReleasePackageCommand(
    int ApplicationId,
    ApplicationReleaseAccessKind AccessKind,
    string OriginalFileName,
    Stream Package)
    : IRequest<ApplicationReleasePackageInspection>;
