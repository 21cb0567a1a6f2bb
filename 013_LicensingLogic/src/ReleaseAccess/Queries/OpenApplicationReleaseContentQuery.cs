/*
 * MediatR request to open a release's content by its long access id, carrying an anonymous flag.
 */
using MediatR;
using Licensing_Domain.ReleaseAccess;

namespace Licensing_Logic.ReleaseAccess.Queries;

public sealed record OpenApplicationReleaseContentQuery(
    long ApplicationReleaseAccessId,
    bool Anonymous)
    : IRequest<ApplicationReleaseContent>;
