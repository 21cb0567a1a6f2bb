/*
 * MediatR request holding only an upload token string; sending it yields no response value.
 */
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record DiscardStagedApplicationReleasePackageCommand(
    string UploadToken) : IRequest;
