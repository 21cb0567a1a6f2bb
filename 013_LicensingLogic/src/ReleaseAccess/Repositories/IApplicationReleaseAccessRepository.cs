/*
 * Declares the storage contract behind an application's release access. It covers the release
 * matrix, package staging, queued publish jobs, direct publishes, external links, updates,
 * deletions, content reads and external URI resolution. It extends the public read contract, so
 * one implementation also answers GetPublicAsync.
 */
using Licensing_Domain.ReleaseAccess;


namespace Licensing_Logic.ReleaseAccess.Repositories;

public interface IApplicationReleaseAccessRepository
	: IPublicApplicationReleaseAccessRepository
{
	Task<ApplicationReleaseMatrix> GetMatrixAsync(
		int applicationId,
		CancellationToken cancellationToken);

	Task<ApplicationReleasePackageInspection> StagePackageAsync(
		int applicationId,
		ApplicationReleaseAccessKind accessKind,
		string originalFileName,
		Stream package,
		CancellationToken cancellationToken);

	/// <summary>
	/// Discarding a staged package is keyed by an upload token string, not by the application id
	/// that staging took.
	/// </summary>
	Task DiscardStagedPackageAsync(
		string uploadToken,
		CancellationToken cancellationToken);

	Task<ApplicationReleasePublishJob> QueuePublishAsync(
		ApplicationReleasePublishRequest request,
		CancellationToken cancellationToken);

	/// <summary>
	/// These Guid identifiers have the same type that ProcessPublishJobAsync and
	/// DismissFailedPublishJobAsync take.
	/// </summary>
	Task<IReadOnlyList<Guid>> GetRecoverablePublishJobIdsAsync(
		CancellationToken cancellationToken);

	Task ProcessPublishJobAsync(
		Guid publishJobId,
		CancellationToken cancellationToken);

	Task DismissFailedPublishJobAsync(
		Guid publishJobId,
		CancellationToken cancellationToken);

	Task CleanupReleaseStagingAsync(CancellationToken cancellationToken);

	Task<ApplicationReleaseAccess> PublishAsync(
		ApplicationReleasePublishRequest request,
		CancellationToken cancellationToken);

	Task<ApplicationReleaseAccess> SaveExternalAsync(
		ApplicationReleaseExternalRequest request,
		CancellationToken cancellationToken);

	Task<ApplicationReleaseAccess> UpdateAsync(
		ApplicationReleaseAccessUpdateRequest request,
		CancellationToken cancellationToken);

	/// <summary>
	/// Deletions record an actor and a source string. Single access entries are keyed by a long
	/// access id, and whole versions by a long release id.
	/// </summary>
	Task DeleteAccessAsync(
		long applicationReleaseAccessId,
		string actor,
		string source,
		CancellationToken cancellationToken);

	Task DeleteVersionAsync(
		long applicationReleaseId,
		string actor,
		string source,
		CancellationToken cancellationToken);

	/// <summary>
	/// Each of the three read methods takes an anonymous flag in addition to the access id.
	/// </summary>
	Task<ApplicationReleaseContent> OpenContentAsync(
		long applicationReleaseAccessId,
		bool anonymous,
		CancellationToken cancellationToken);

	Task<ApplicationReleaseContent> OpenResourceAsync(
		long applicationReleaseAccessId,
		string resourceRelativePath,
		bool anonymous,
		CancellationToken cancellationToken);

	Task<Uri> ResolveExternalAsync(
		long applicationReleaseAccessId,
		bool anonymous,
		CancellationToken cancellationToken);
}
