/*
 * Declares the storage contracts for application guides. One covers metadata reads, document
 * reads, upsert and delete, all keyed by application id. A separate contract only reads the public
 * view of a guide.
 */
using Licensing_Domain.ApplicationGuides;


namespace Licensing_Logic.ApplicationGuides.Repositories;

public interface IApplicationGuideRepository
{
	Task<ApplicationGuideMetadata?> GetMetadataAsync(
		int applicationId,
		CancellationToken cancellationToken);

	Task<ApplicationGuideDocument?> GetDocumentAsync(
		int applicationId,
		CancellationToken cancellationToken);

	/// <summary>
	/// Upsert takes the whole document but returns only its metadata.
	/// </summary>
	Task<ApplicationGuideMetadata> UpsertAsync(
		ApplicationGuideDocument document,
		CancellationToken cancellationToken);

	Task DeleteAsync(int applicationId, CancellationToken cancellationToken);
}

public interface IPublicApplicationGuideRepository
{
	Task<PublicApplicationGuide?> GetPublicAsync(
		int applicationId,
		CancellationToken cancellationToken);
}
