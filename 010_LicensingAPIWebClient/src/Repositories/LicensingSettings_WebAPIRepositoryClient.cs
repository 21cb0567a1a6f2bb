/*
 * Fetches the runtime settings from the admin API as a string-to-string dictionary. It uses a base
 * URL trimmed of whitespace and trailing slashes, and sends the admin key in a custom header. Any
 * non-success status throws, and a JSON null body throws InvalidOperationException.
 */
using System.Net.Http.Json;
using Licensing_Logic.Configuration;

namespace LicensingAPI_WebClient.Repositories;

public sealed class LicensingSettings_WebAPIRepositoryClient(
    HttpClient httpClient,
    string adminApiBaseUrl,
    string apiKey)
    : ILicensingSettingsRepository
{
    private readonly string baseUrl = adminApiBaseUrl.Trim().TrimEnd('/');

    public async Task<IReadOnlyDictionary<string, string>> GetAllAsync(
        CancellationToken cancellationToken = default)
    {
        using var request = new HttpRequestMessage(
            HttpMethod.Get,
            baseUrl + "/runtime-settings");
        request.Headers.TryAddWithoutValidation("X-ElviNia-Admin-Key", apiKey);
        using var response = await httpClient.SendAsync(request, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<Dictionary<string, string>>(
            cancellationToken)
            ?? throw new InvalidOperationException(
                "The licensing API returned an empty runtime-settings response.");
    }
}
