namespace Licensing_Domain.ReleaseAccess;

/// <summary>
/// An opened release file. Disposing it closes the stream and then whatever owns it (for example
/// the HTTP response it is read from).
/// </summary>
public sealed class ApplicationReleaseContent(
    Stream content,
    string contentType,
    string fileName,
    long contentLength,
    IAsyncDisposable? owner = null) : IAsyncDisposable
{
    public Stream Content { get; } = content;
    public string ContentType { get; } = contentType;
    public string FileName { get; } = fileName;
    public long ContentLength { get; } = contentLength;
    public ApplicationReleaseAccessKind AccessKind { get; set; }
    public int ApplicationId { get; set; }
    public ApplicationReleasePlatform Platform { get; set; }

    public async ValueTask DisposeAsync()
    {
        Content.Dispose();
        if (owner is not null)
            await owner.DisposeAsync();
    }
}
