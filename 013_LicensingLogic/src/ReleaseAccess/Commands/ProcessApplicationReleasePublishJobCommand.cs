/*
 * MediatR request carrying a single publish job Guid; it completes without a response value.
 */
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record ProcessApplicationReleasePublishJobCommand(
    System.Guid PublishJobId) : IRequest;
