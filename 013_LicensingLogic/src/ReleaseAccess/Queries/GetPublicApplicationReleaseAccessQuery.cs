/*
 * MediatR request for one application's public release access entries, which its handler returns
 * as a read-only list rather than a single record.
 */
using System.Collections.Generic;
using MediatR;
using Licensing_Domain.ReleaseAccess;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed record GetPublicApplicationReleaseAccessQuery(int ApplicationId)
    : IRequest<IReadOnlyList<PublicApplicationReleaseAccess>>;
