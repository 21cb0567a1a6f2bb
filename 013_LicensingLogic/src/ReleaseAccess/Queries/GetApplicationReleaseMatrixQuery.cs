/*
 * MediatR request asking for one application's release matrix, identified by its integer
 * application id.
 */
using MediatR;
using Licensing_Domain.ReleaseAccess;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed record GetApplicationReleaseMatrixQuery(int ApplicationId)
    : IRequest<ApplicationReleaseMatrix>;
