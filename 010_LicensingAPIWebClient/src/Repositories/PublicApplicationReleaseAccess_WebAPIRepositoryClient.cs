/*
 * Lists the public releases of one application through a named HttpClient from the factory, always
 * returning a list rather than null.
 */
using System.Net.Http.Json;
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Repositories;

namespace LicensingAPI_WebClient.Repositories;

/// <summary>
/// Client for the anonymous public release catalog.
/// It is intentionally not an admin/API-key client.
/// </summary>
public sealed class PublicApplicationReleaseAccess_WebAPIRepositoryClient(
    IHttpClientFactory httpClientFactory,
    string publicBaseUrl)
    : IPublicApplicationReleaseAccessRepository
{
    public const string HttpClientName = "LicensingPublicReleaseAccessApi";

    public async Task<IReadOnlyList<PublicApplicationReleaseAccess>> GetPublicAsync(
        int applicationId,
        CancellationToken cancellationToken)
    {
        // Ids of zero or below yield an empty list without sending any request.
        if (applicationId <= 0) return [];
        var http = httpClientFactory.CreateClient(HttpClientName);
        using var response = await http.GetAsync($"{_publicBaseUrl}/releases/applications/{applicationId}", cancellationToken);
        // A 404 is not mapped to an empty list here, so every non-success status throws.
        response.EnsureSuccessStatusCode();
        var rows = await response.Content.ReadFromJsonAsync<IReadOnlyList<PublicApplicationReleaseAccess>>(cancellationToken);
        // A JSON null body also yields an empty list.
        return rows ?? [];
    }

    /// <summary>
    /// Trimming trailing slashes stops the path join from producing a double slash when the base
    /// URL ends in /.
    /// </summary>
    private readonly string _publicBaseUrl = publicBaseUrl.Trim().TrimEnd('/');
}
