/*
 * Reads and writes the product guide stored for an application through the injected repository.
 * Reads of a non-positive identifier return an already completed null task and never reach the
 * repository. Deletes of such an identifier throw instead. Saves build the document with
 * ApplicationGuideRules.CreateDocument, stamp it with the current UTC time, and then upsert it.
 */
using Licensing_Domain.ApplicationGuides;
using Licensing_Logic.ApplicationGuides.Repositories;


namespace Licensing_Logic.ApplicationGuides;

/// <summary>
/// Coordinates validated product-guide documents with the guide repository.
/// A zero identifier means the caller has no saved application.
/// </summary>
public sealed class ApplicationGuideService
{
	private readonly IApplicationGuideRepository repository;


	public ApplicationGuideService(IApplicationGuideRepository repository)
	{
		this.repository = repository;
	}


	public Task<ApplicationGuideMetadata?> GetMetadataAsync(
		int applicationId,
		CancellationToken cancellationToken = default)
	{
		return applicationId <= 0
			? Task.FromResult<ApplicationGuideMetadata?>(null)
			: repository.GetMetadataAsync(applicationId, cancellationToken);
	}


	public Task<ApplicationGuideDocument?> GetDocumentAsync(
		int applicationId,
		CancellationToken cancellationToken = default)
	{
		return applicationId <= 0
			? Task.FromResult<ApplicationGuideDocument?>(null)
			: repository.GetDocumentAsync(applicationId, cancellationToken);
	}


	public async Task<ApplicationGuideMetadata> SaveAsync(
		int applicationId,
		string? fileName,
		string documentVersion,
		byte[]? data,
		CancellationToken cancellationToken = default)
	{
		// All input checks for a save happen inside CreateDocument, since this method has no check
		// of its own. Anything it throws stops the save before the repository is called.
		var document = ApplicationGuideRules.CreateDocument(
			applicationId,
			fileName,
			documentVersion,
			data,
			DateTime.UtcNow);

		return await repository.UpsertAsync(document, cancellationToken);
	}


	public Task DeleteAsync(int applicationId, CancellationToken cancellationToken = default)
	{
		if (applicationId <= 0)
			throw new InvalidDataException(
				"Select a saved application before removing its product guide.");

		return repository.DeleteAsync(applicationId, cancellationToken);
	}
}
