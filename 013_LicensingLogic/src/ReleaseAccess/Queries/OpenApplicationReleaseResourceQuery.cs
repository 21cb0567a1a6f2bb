/*
 * MediatR request to open one resource, named by a relative path, under a release access id, with
 * an anonymous flag.
 */
using MediatR;
using Licensing_Domain.ReleaseAccess;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed record OpenApplicationReleaseResourceQuery(
    long ApplicationReleaseAccessId,
    string ResourceRelativePath,
    bool Anonymous)
    : IRequest<ApplicationReleaseContent>;
