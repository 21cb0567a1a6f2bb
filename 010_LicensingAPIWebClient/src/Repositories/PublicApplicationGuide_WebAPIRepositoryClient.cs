/*
 * Looks up the public guide metadata for one application through a named HttpClient from the
 * factory, returning null whenever there is nothing to show.
 */
using System.Net;
using System.Net.Http.Json;
using Licensing_Domain.ApplicationGuides;
using Licensing_Logic.ApplicationGuides.Repositories;

namespace LicensingAPI_WebClient.Repositories;

/// <summary>
/// Client for the anonymous public product-guide metadata catalog.
/// It intentionally does not send the admin API key.
/// </summary>
public sealed class PublicApplicationGuide_WebAPIRepositoryClient(
    IHttpClientFactory httpClientFactory,
    string publicBaseUrl)
    : IPublicApplicationGuideRepository
{
    public const string HttpClientName = "LicensingPublicApplicationGuideApi";

    public async Task<PublicApplicationGuide?> GetPublicAsync(int applicationId, CancellationToken cancellationToken)
    {
        // Ids of zero or below return null without sending any request.
        if (applicationId <= 0) return null;
        var http = httpClientFactory.CreateClient(HttpClientName);
        using var response = await http.GetAsync(
            $"{_publicBaseUrl}/product-guides/applications/{applicationId}/metadata",
            cancellationToken);
        // Both 204 and 404 mean no published guide, and any other non-success status throws on the
        // next line.
        if (response.StatusCode is HttpStatusCode.NoContent or HttpStatusCode.NotFound) return null;
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<PublicApplicationGuide>(cancellationToken);
    }

    /// <summary>
    /// Trimming trailing slashes stops the path joins from producing a double slash, so a base URL
    /// ending in / behaves the same as one without it.
    /// </summary>
    private readonly string _publicBaseUrl = publicBaseUrl.Trim().TrimEnd('/');
}
