/*
 * MediatR request that resolves a release access id, plus an anonymous flag, to an external Uri.
 */
using System;
using MediatR;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed record ResolveApplicationReleaseExternalUrlQuery(
    long ApplicationReleaseAccessId,
    bool Anonymous)
    : IRequest<Uri>;
