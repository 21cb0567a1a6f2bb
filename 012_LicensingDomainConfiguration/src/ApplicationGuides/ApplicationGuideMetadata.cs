namespace Licensing_Domain.ApplicationGuides;

/// <summary>
/// The stored product guide of one application: file name, version, content type, size, lowercase
/// SHA-256 hex and the UTC time of the last save.
/// </summary>
public sealed record ApplicationGuideMetadata(
    int ApplicationId,
    string FileName,
    string DocumentVersion,
    string ContentType,
    long Length,
    string Sha256,
    DateTime UpdatedAtUtc);

/// <summary>
/// A product guide with its bytes.
/// </summary>
public sealed record ApplicationGuideDocument(ApplicationGuideMetadata Metadata, byte[] Data);

/// <summary>
/// A product guide as anonymous visitors see it.
/// </summary>
public sealed class PublicApplicationGuide
{
}
