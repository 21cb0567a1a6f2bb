/*
 * Declares the file-storage contract for release packages. An upload is staged, then published
 * under an application, version, platform and access kind. The StoredApplicationReleasePackage
 * that PublishAsync returns is what CompletePublishAsync or RollbackPublishAsync must then
 * receive. The contract also reads, checks, relocates and deletes stored packages.
 */
using Licensing_Domain.ReleaseAccess;


namespace Licensing_Logic.ReleaseAccess.Repositories;

public interface IApplicationReleasePackageRepository
{
	Task<ApplicationReleasePackageInspection> StageAsync(
		int applicationId,
		ApplicationReleaseAccessKind accessKind,
		string originalFileName,
		Stream package,
		CancellationToken cancellationToken);

	Task<StoredApplicationReleasePackage> PublishAsync(
		string uploadToken,
		int applicationId,
		string version,
		ApplicationReleasePlatform platform,
		ApplicationReleaseAccessKind accessKind,
		string mainExecutableRelativePath,
		CancellationToken cancellationToken);

	Task CompletePublishAsync(
		StoredApplicationReleasePackage package,
		CancellationToken cancellationToken);

	Task RollbackPublishAsync(
		StoredApplicationReleasePackage package,
		CancellationToken cancellationToken);

	Task DiscardStagedAsync(
		string uploadToken,
		CancellationToken cancellationToken);

	/// <summary>
	/// Cleanup takes a set of upload tokens to leave alone and a UTC cutoff.
	/// </summary>
	Task CleanupStaleAsync(
		IReadOnlyCollection<string> protectedUploadTokens,
		DateTime olderThanUtc,
		CancellationToken cancellationToken);

	Task<ApplicationReleaseContent> OpenReadAsync(
		string relativePath,
		string contentType,
		string originalFileName,
		long contentLength,
		CancellationToken cancellationToken);

	/// <summary>
	/// A resource is addressed by a container path plus a path inside it. OpenReadAsync instead
	/// takes one path, with the content type, file name and length given by the caller.
	/// </summary>
	Task<ApplicationReleaseContent> OpenResourceAsync(
		string containerRelativePath,
		string resourceRelativePath,
		CancellationToken cancellationToken);

	Task<bool> ExistsAsync(
		string relativePath,
		CancellationToken cancellationToken);

	/// <summary>
	/// The result is nullable, so callers must handle a relocation that yields nothing.
	/// </summary>
	Task<RelocatedApplicationReleasePackage?> RelocateAsync(
		string currentRelativePath,
		string currentContainerRelativePath,
		int applicationId,
		string version,
		ApplicationReleasePlatform platform,
		ApplicationReleaseAccessKind accessKind,
		CancellationToken cancellationToken);

	Task DeleteAsync(
		string containerRelativePath,
		CancellationToken cancellationToken);

	Task DeleteVersionAsync(
		int applicationId,
		string version,
		CancellationToken cancellationToken);
}

/// <summary>
/// Public read contract extended by IApplicationReleaseAccessRepository.
/// </summary>
public interface IPublicApplicationReleaseAccessRepository
{
	Task<IReadOnlyList<PublicApplicationReleaseAccess>> GetPublicAsync(
		int applicationId,
		CancellationToken cancellationToken);
}
