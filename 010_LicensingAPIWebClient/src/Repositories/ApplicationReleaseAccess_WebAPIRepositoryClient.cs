/*
 * Maps release-access repository operations onto admin API routes through the shared
 * LicensingAdminApiClient, so each call carries the admin key header and fails with an
 * HttpRequestException on a non-success status. Metadata calls use the client's JSON helpers,
 * which read the whole body and reject a null result. Package uploads and content downloads build
 * their own requests and use the streaming send, so bodies are not buffered in memory. Downloaded
 * content is returned together with its HttpResponseMessage, wrapped in HttpResponseOwner, so the
 * response stays open after the method returns.
 */
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.IO.Compression;
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ReleaseAccess.Repositories;

namespace LicensingAPI_WebClient.Repositories;

/// <summary>
/// One class serves both the admin and the public interface, so public reads here also go through
/// the admin route prefix and key.
/// </summary>
public sealed class ApplicationReleaseAccess_WebAPIRepositoryClient(
    LicensingAdminApiClient client)
    : IApplicationReleaseAccessRepository, IPublicApplicationReleaseAccessRepository
{
    public Task<ApplicationReleaseMatrix> GetMatrixAsync(
        int applicationId,
        CancellationToken cancellationToken) => client.GetAsync<ApplicationReleaseMatrix>(
            $"release-access/applications/{applicationId}",
            cancellationToken);

    public Task<IReadOnlyList<PublicApplicationReleaseAccess>> GetPublicAsync(
        int applicationId,
        CancellationToken cancellationToken) =>
        client.GetAsync<IReadOnlyList<PublicApplicationReleaseAccess>>(
            $"release-access/applications/{applicationId}/public",
            cancellationToken);

    public async Task<ApplicationReleasePackageInspection> StagePackageAsync(
        int applicationId,
        ApplicationReleaseAccessKind accessKind,
        string originalFileName,
        Stream package,
        CancellationToken cancellationToken)
    {
        // Path.GetFileName drops any leading directory before escaping, so "dist/app 1.zip" is
        // sent as "app%201.zip"; the access kind is sent as its integer value.
        using var request = client.CreateRequest(
            HttpMethod.Post,
            $"release-access/applications/{applicationId}/stage?accessKind={(int)accessKind}&originalFileName={Uri.EscapeDataString(Path.GetFileName(originalFileName))}");
        var content = new StreamContent(package);
        // The content type is always application/zip, whatever extension the original file name
        // has.
        content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
        request.Content = content;

        // The inspection JSON is read from the streamed body before the response is disposed; a
        // JSON null body becomes an InvalidOperationException.
        using var apiResponse = await client.SendStreamingAsync(request, cancellationToken);
        return await apiResponse.Content.ReadFromJsonAsync<ApplicationReleasePackageInspection>(
            cancellationToken)
            ?? throw new InvalidOperationException(
                "The licensing API returned an empty package inspection.");
    }

    /// <summary>
    /// Escaping keeps the token a single path segment even if it contains a slash.
    /// </summary>
    public Task DiscardStagedPackageAsync(
        string uploadToken,
        CancellationToken cancellationToken) => client.DeleteAsync(
            "release-access/staging/" + Uri.EscapeDataString(uploadToken),
            cancellationToken);

    public Task<ApplicationReleasePublishJob> QueuePublishAsync(
        ApplicationReleasePublishRequest request,
        CancellationToken cancellationToken) =>
        client.PostAsync<ApplicationReleasePublishRequest,
            ApplicationReleasePublishJob>(
                "release-access/publish-jobs",
                request,
                cancellationToken);

    public Task<IReadOnlyList<Guid>> GetRecoverablePublishJobIdsAsync(
        CancellationToken cancellationToken) =>
        client.GetAsync<IReadOnlyList<Guid>>(
            "release-access/publish-jobs/recoverable",
            cancellationToken);

    /// <summary>
    /// An empty object is posted because the client's PostAsync requires a body; only the status
    /// code is checked. The "D" format gives the hyphenated 36-character GUID form.
    /// </summary>
    public Task ProcessPublishJobAsync(
        Guid publishJobId,
        CancellationToken cancellationToken) =>
        client.PostAsync(
            $"release-access/publish-jobs/{publishJobId:D}/process",
            new { },
            cancellationToken);

    public Task DismissFailedPublishJobAsync(
        Guid publishJobId,
        CancellationToken cancellationToken) =>
        client.DeleteAsync($"release-access/publish-jobs/{publishJobId:D}", cancellationToken);

    public Task CleanupReleaseStagingAsync(
        CancellationToken cancellationToken) =>
        client.PostAsync("release-access/staging/cleanup", new { }, cancellationToken);

    public Task<ApplicationReleaseAccess> PublishAsync(
        ApplicationReleasePublishRequest request,
        CancellationToken cancellationToken) =>
        client.PostAsync<ApplicationReleasePublishRequest, ApplicationReleaseAccess>(
            "release-access/publish",
            request,
            cancellationToken);

    public Task<ApplicationReleaseAccess> SaveExternalAsync(
        ApplicationReleaseExternalRequest request,
        CancellationToken cancellationToken) =>
        client.PostAsync<ApplicationReleaseExternalRequest, ApplicationReleaseAccess>(
            "release-access/external",
            request,
            cancellationToken);

    public Task<ApplicationReleaseAccess> UpdateAsync(
        ApplicationReleaseAccessUpdateRequest request,
        CancellationToken cancellationToken) =>
        client.PostAsync<ApplicationReleaseAccessUpdateRequest, ApplicationReleaseAccess>(
            "release-access/metadata",
            request,
            cancellationToken);

    /// <summary>
    /// Actor and source are escaped so spaces or ampersands cannot split the query string.
    /// </summary>
    public Task DeleteAccessAsync(
        long applicationReleaseAccessId,
        string actor,
        string source,
        CancellationToken cancellationToken) => client.DeleteAsync(
            $"release-access/access/{applicationReleaseAccessId}?actor={Uri.EscapeDataString(actor)}&source={Uri.EscapeDataString(source)}",
            cancellationToken);

    public Task DeleteVersionAsync(
        long applicationReleaseId,
        string actor,
        string source,
        CancellationToken cancellationToken) => client.DeleteAsync(
            $"release-access/version/{applicationReleaseId}?actor={Uri.EscapeDataString(actor)}&source={Uri.EscapeDataString(source)}",
            cancellationToken);

    public async Task<ApplicationReleaseContent> OpenContentAsync(
        long applicationReleaseAccessId,
        bool anonymous,
        CancellationToken cancellationToken)
    {
        // bool.ToString gives "True" or "False", so it is lowercased to "true" or "false" for the
        // query value.
        using var request = client.CreateRequest(
            HttpMethod.Get,
            $"release-access/access/{applicationReleaseAccessId}/content?anonymous={anonymous.ToString().ToLowerInvariant()}");
        // The response is deliberately not in a using block: it is handed to HttpResponseOwner in
        // the returned value, so the stream stays readable after this method returns.
        var response = await client.SendStreamingAsync(request, cancellationToken);
        var stream = await response.Content.ReadAsStreamAsync(cancellationToken);
        // The file name prefers the encoded FileNameStar, then the plain FileName with quotes
        // trimmed, then "release". The length is 0 when the server sends no Content-Length.
        var value = new ApplicationReleaseContent(
            stream,
            response.Content.Headers.ContentType?.MediaType ?? "application/octet-stream",
            response.Content.Headers.ContentDisposition?.FileNameStar
                ?? response.Content.Headers.ContentDisposition?.FileName?.Trim('"')
                ?? "release",
            response.Content.Headers.ContentLength.GetValueOrDefault(),
            new HttpResponseOwner(response));
        // Each X-ElviNia header is optional. A missing or unparsable value leaves the property
        // unset, and enum names match case-insensitively, so "webfileset" parses as WebFileset.
        if (
            response.Headers.TryGetValues(
                "X-ElviNia-Release-Access-Kind",
                out var accessKindHeader) &&
            Enum.TryParse<ApplicationReleaseAccessKind>(
                accessKindHeader.FirstOrDefault(),
                true,
                out var accessKind))
        {
            value.AccessKind = accessKind;
        }
        // The application id is set only when the first header value parses as an int.
        if (
            response.Headers.TryGetValues(
                "X-ElviNia-Application-Id",
                out var applicationIdHeader) &&
            int.TryParse(applicationIdHeader.FirstOrDefault(), out var applicationId))
        {
            value.ApplicationId = applicationId;
        }
        if (
            response.Headers.TryGetValues(
                "X-ElviNia-Release-Platform",
                out var platformHeader) &&
            Enum.TryParse<ApplicationReleasePlatform>(
                platformHeader.FirstOrDefault(),
                true,
                out var platform))
        {
            value.Platform = platform;
        }
        return value;
    }

    public async Task<Uri?> ResolveExternalAsync(
        long applicationReleaseAccessId,
        bool anonymous,
        CancellationToken cancellationToken)
    {
        var response = await client.GetAsync<ExternalTargetResponse>(
            $"release-access/access/{applicationReleaseAccessId}/external-target?anonymous={anonymous.ToString().ToLowerInvariant()}",
            cancellationToken);
        // A relative or malformed URL yields null instead of an exception.
        return Uri.TryCreate(response.Url, UriKind.Absolute, out var target) ? target : null;
    }

    public async Task<ApplicationReleaseContent> OpenResourceAsync(
        long applicationReleaseAccessId,
        string resourceRelativePath,
        bool anonymous,
        CancellationToken cancellationToken)
    {
        // Backslashes become slashes, empty segments are dropped, and each segment is escaped on
        // its own, so "docs\\img//a b.png" becomes "docs/img/a%20b.png" and the separators stay
        // literal.
        var encodedPath = string.Join(
            '/',
            resourceRelativePath.Replace('\\', '/')
                .Split('/', StringSplitOptions.RemoveEmptyEntries)
                .Select(Uri.EscapeDataString));
        using var request = client.CreateRequest(
            HttpMethod.Get,
            $"release-access/access/{applicationReleaseAccessId}/resource/{encodedPath}?anonymous={anonymous.ToString().ToLowerInvariant()}");
        var response = await client.SendStreamingAsync(request, cancellationToken);
        // The name falls back to the last segment of the requested path rather than to the plain
        // FileName header, and AccessKind is fixed to WebFileset.
        return new ApplicationReleaseContent(
            await response.Content.ReadAsStreamAsync(cancellationToken),
            response.Content.Headers.ContentType?.MediaType ?? "application/octet-stream",
            response.Content.Headers.ContentDisposition?.FileNameStar
                ?? Path.GetFileName(resourceRelativePath),
            response.Content.Headers.ContentLength.GetValueOrDefault(),
            new HttpResponseOwner(response))
        {
            AccessKind = ApplicationReleaseAccessKind.WebFileset
        };
    }

    /// <summary>
    /// Shape of the external-target JSON body; only Url is read.
    /// </summary>
    private sealed record ExternalTargetResponse(string Url);

    /// <summary>
    /// Disposes the wrapped response synchronously and reports completion at once, which also
    /// releases the content stream it produced.
    /// </summary>
    private sealed class HttpResponseOwner(HttpResponseMessage response) : IAsyncDisposable
    {
        public ValueTask DisposeAsync()
        {
            response.Dispose();
            return ValueTask.CompletedTask;
        }
    }
}
