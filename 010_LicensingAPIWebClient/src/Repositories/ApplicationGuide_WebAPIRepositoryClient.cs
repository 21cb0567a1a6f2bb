/*
 * Maps the application-guide repository onto the licensing admin API through the shared client,
 * whose CreateRequest builds each request from a relative path and whose SendStreamingAsync sends
 * it. Metadata reads parse JSON, while document reads take raw bytes and rebuild their metadata
 * from response headers in ReadMetadata. Uploads send the bytes with the file name and version in
 * the query string. Both reads turn a 404 raised as HttpRequestException into null, and each
 * response is disposed only after its body has been read.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Licensing_Domain.ApplicationGuides;
using Licensing_Logic.ApplicationGuides.Repositories;

namespace LicensingAPI_WebClient.Repositories;

public sealed class ApplicationGuide_WebAPIRepositoryClient(LicensingAdminApiClient client)
    : IApplicationGuideRepository
{
    /// <summary>
    /// A 404 arrives as an exception and a 204 as a normal response, and both mean there is no
    /// guide and yield null. A JSON null body is treated as an error instead.
    /// </summary>
    public async Task<ApplicationGuideMetadata?> GetMetadataAsync(int applicationId, CancellationToken cancellationToken)
    {
        using var request = client.CreateRequest(HttpMethod.Get, $"applications/{applicationId}/guide");
        // The response is declared outside the try so the catch can return early, and the using
        // block below disposes it after a successful send.
        HttpResponseMessage response;
        try
        {
            response = await client.SendStreamingAsync(request, cancellationToken);
        }
        catch (HttpRequestException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        using (response)
        {
            if (response.StatusCode == HttpStatusCode.NoContent) return null;
            return await response.Content.ReadFromJsonAsync<ApplicationGuideMetadata>(cancellationToken)
                   ?? throw new InvalidOperationException("The licensing API returned empty product-guide metadata.");
        }
    }

    public async Task<ApplicationGuideDocument?> GetDocumentAsync(int applicationId, CancellationToken cancellationToken)
    {
        using var request = client.CreateRequest(HttpMethod.Get, $"applications/{applicationId}/guide/content");
        HttpResponseMessage response;
        try
        {
            response = await client.SendStreamingAsync(request, cancellationToken);
        }
        catch (HttpRequestException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
        using (response)
        {
            // The whole body is buffered so that its byte count can stand in for a missing
            // Content-Length header.
            var data = await response.Content.ReadAsByteArrayAsync(cancellationToken);
            return new ApplicationGuideDocument(ReadMetadata(response, applicationId, data.LongLength), data);
        }
    }

    public async Task<ApplicationGuideMetadata> UpsertAsync(ApplicationGuideDocument document, CancellationToken cancellationToken)
    {
        var metadata = document.Metadata;
        // The name and version travel in the query string, escaped so that a file name like My
        // Guide.docx becomes My%20Guide.docx, while the body carries only the raw bytes.
        var path = $"applications/{metadata.ApplicationId}/guide"
                   + $"?fileName={Uri.EscapeDataString(metadata.FileName)}"
                   + $"&documentVersion={Uri.EscapeDataString(metadata.DocumentVersion)}";
        using var request = client.CreateRequest(HttpMethod.Put, path);
        request.Content = new ByteArrayContent(document.Data);
        request.Content.Headers.ContentType = new MediaTypeHeaderValue(metadata.ContentType);
        using var response = await client.SendStreamingAsync(request, cancellationToken);
        // The metadata returned by the API, not the caller's copy, is passed back.
        return await response.Content.ReadFromJsonAsync<ApplicationGuideMetadata>(cancellationToken)
               ?? throw new InvalidOperationException("The licensing API returned empty product-guide metadata.");
    }

    public Task DeleteAsync(int applicationId, CancellationToken cancellationToken)
        => client.DeleteAsync($"applications/{applicationId}/guide", cancellationToken);

    private static ApplicationGuideMetadata ReadMetadata(
        HttpResponseMessage response,
        int applicationId,
        long fallbackLength)
    {
        // The RFC 5987 filename* value wins over the plain filename, whose surrounding quotes are
        // trimmed, so filename="guide.docx" gives guide.docx. With neither present, a fixed
        // default name is used.
        var fileName = response.Content.Headers.ContentDisposition?.FileNameStar
                       ?? response.Content.Headers.ContentDisposition?.FileName?.Trim('"')
                       ?? "product-guide.docx";
        var version = Header(response, "X-ElviNia-Guide-Version") ?? "1.0";
        var sha256 = Header(response, "X-ElviNia-Guide-Sha256") ?? string.Empty;
        // A missing or unparsable timestamp header gives DateTime.MinValue. A parsed value is
        // converted to UTC, and a value with no offset is taken as local time.
        var updated = DateTime.TryParse(Header(response, "X-ElviNia-Guide-Updated-Utc"), out var parsed)
            ? parsed.ToUniversalTime()
            : DateTime.MinValue;
        return new ApplicationGuideMetadata(
            applicationId,
            fileName,
            version,
            response.Content.Headers.ContentType?.MediaType ?? "application/octet-stream",
            response.Content.Headers.ContentLength ?? fallbackLength,
            sha256,
            updated);
    }

    /// <summary>
    /// Reads response headers rather than content headers, and returns the first value, or null
    /// when the header is absent.
    /// </summary>
    private static string? Header(HttpResponseMessage response, string name)
        => response.Headers.TryGetValues(name, out var values) ? values.FirstOrDefault() : null;
}
