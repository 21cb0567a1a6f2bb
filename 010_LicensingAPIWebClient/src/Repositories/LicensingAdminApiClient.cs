using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace LicensingAPI_WebClient.Repositories;

/// <summary>
/// Wraps every admin API call: builds the absolute URL, adds the admin key header, and turns any
/// non-success status into an HttpRequestException.
/// </summary>
public sealed class LicensingAdminApiClient
{
    public const string HttpClientName = "LicensingAdminApi";

    private readonly IHttpClientFactory _httpClientFactory;
    private readonly string _baseUrl;
    private readonly string _apiKey;

    public LicensingAdminApiClient(
        IHttpClientFactory httpClientFactory,
        string baseUrl,
        string apiKey)
    {
        _httpClientFactory = httpClientFactory;
        _apiKey = apiKey;
        _baseUrl = baseUrl.Trim().TrimEnd('/');
    }

    public async Task<T> GetAsync<T>(
        string relativePath,
        CancellationToken cancellationToken = default)
    {
        using var request = CreateRequest(HttpMethod.Get, relativePath);
        using var response = await SendAsync(request, HttpCompletionOption.ResponseContentRead, cancellationToken);
        // A JSON null body counts as a failure, so callers never receive null from this method.
        return await response.Content.ReadFromJsonAsync<T>(cancellationToken)
            ?? throw new InvalidOperationException("The licensing API returned an empty response.");
    }

    public async Task<TResponse> PostAsync<TRequest, TResponse>(
        string relativePath,
        TRequest value,
        CancellationToken cancellationToken = default)
    {
        using var request = CreateRequest(HttpMethod.Post, relativePath);
        request.Content = JsonContent.Create(value);
        using var response = await SendAsync(request, HttpCompletionOption.ResponseContentRead, cancellationToken);
        return await response.Content.ReadFromJsonAsync<TResponse>(cancellationToken)
            ?? throw new InvalidOperationException("The licensing API returned an empty response.");
    }

    public async Task PostAsync<TRequest>(
        string relativePath,
        TRequest value,
        CancellationToken cancellationToken = default)
    {
        using var request = CreateRequest(HttpMethod.Post, relativePath);
        request.Content = JsonContent.Create(value);
        // The response is only checked for success; its body is not read.
        using var response = await SendAsync(request, HttpCompletionOption.ResponseContentRead, cancellationToken);
    }

    public async Task DeleteAsync(
        string relativePath,
        CancellationToken cancellationToken = default)
    {
        using var request = CreateRequest(HttpMethod.Delete, relativePath);
        using var response = await SendAsync(request, HttpCompletionOption.ResponseContentRead, cancellationToken);
    }

    /// <summary>
    /// Public so repositories can send custom content such as streams; the caller owns and disposes
    /// the returned message.
    /// </summary>
    public HttpRequestMessage CreateRequest(
        HttpMethod method,
        string relativePath)
    {
        var request = new HttpRequestMessage(
            method,
            _baseUrl + "/" + relativePath.TrimStart('/'));
        // Added without validation so the key value is sent exactly as configured.
        request.Headers.TryAddWithoutValidation("X-ElviNia-Admin-Key", _apiKey);
        return request;
    }

    /// <summary>
    /// Returns once headers arrive, so the body is still unread and the caller must dispose the
    /// response after reading it.
    /// </summary>
    public async Task<HttpResponseMessage> SendStreamingAsync(
        HttpRequestMessage request,
        CancellationToken cancellationToken) => await SendAsync(
            request,
            HttpCompletionOption.ResponseHeadersRead,
            cancellationToken,
            disposeOnFailure: true);

    private async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request,
        HttpCompletionOption completion,
        CancellationToken cancellationToken,
        bool disposeOnFailure = false)
    {
        var response = await _httpClientFactory.CreateClient(HttpClientName).SendAsync(
            request,
            completion,
            cancellationToken);
        // On success the response is handed to the caller, who then owns its disposal.
        if (response.IsSuccessStatusCode)
            return response;

        // The server's problem detail is preferred as the error message; the status code and
        // reason phrase are used only when it is blank.
        var detail = await ReadDetailAsync(response, cancellationToken);
        var error = new HttpRequestException(
            string.IsNullOrWhiteSpace(detail)
                ? $"The licensing API returned HTTP {(int)response.StatusCode} ({response.ReasonPhrase})."
                : detail
#if !NETFRAMEWORK
            // .NET Framework's HttpRequestException has no status code.
            , null,
            response.StatusCode
#endif
            );
        // The response is disposed before throwing because no caller ever receives a failed
        // response.
        response.Dispose();
        throw error;
    }

    private static async Task<string> ReadDetailAsync(
        HttpResponseMessage response,
        CancellationToken cancellationToken)
    {
        try
        {
            using var content = await response.Content.ReadAsStreamAsync(cancellationToken);
            using var document = await JsonDocument.ParseAsync(
                content,
                cancellationToken: cancellationToken);
            // "detail" wins over "title"; a missing property, a non-string value read as null, or
            // a body that is not JSON all yield an empty string.
            return document.RootElement.TryGetProperty("detail", out var detail)
                ? detail.GetString() ?? string.Empty
                : document.RootElement.TryGetProperty("title", out var title)
                    ? title.GetString() ?? string.Empty
                    : string.Empty;
        }
        catch (JsonException)
        {
            return string.Empty;
        }
    }
}
