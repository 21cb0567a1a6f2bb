/*
 * MediatR request that names one publish job by its Guid; its handler returns no value.
 */
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Commands;

public sealed record DismissApplicationReleasePublishFailureCommand(
    System.Guid PublishJobId) : IRequest;
