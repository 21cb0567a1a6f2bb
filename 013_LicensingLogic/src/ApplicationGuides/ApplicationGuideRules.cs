/*
 * Checks an uploaded Word guide and turns it into a storable document value for one saved
 * application. CreateDocument runs its checks in a fixed order: application id, file name and
 * extension, name length, version, empty data, size, and only then the ZIP contents. Each check
 * that fails throws InvalidDataException with a message a user can read. A guide that passes is
 * hashed and wrapped with its metadata, and the same byte array is passed on, not copied.
 * FormatBytes also builds the size text used in the error messages.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using Licensing_Domain.ApplicationGuides;

namespace Licensing_Logic.ApplicationGuides;

/// <summary>
/// Owns Word guide file rules and constructs validated document values.
/// </summary>
public static class ApplicationGuideRules
{
    /// <summary>
    /// 15 × 1024 × 1024 = 15,728,640 bytes, which FormatBytes shows as "15 MB".
    /// </summary>
    public const long MaximumDocumentBytes = 15 * 1024L * 1024;
    public const int MaximumFileNameLength = 260;
    public const int MaximumVersionLength = 30;
    public const string DocxContentType =
        "application/vnd.openxmlformats-officedocument.wordprocessingml.document";

    /// <summary>
    /// Accepts only a bounded, non-empty .docx OPC package and returns its storable bytes and hash.
    /// </summary>
    public static ApplicationGuideDocument CreateDocument(
        int applicationId,
        string? fileName,
        string? documentVersion,
        byte[]? data,
        DateTime updatedAtUtc)
    {
        if (applicationId <= 0)
        {
            throw new InvalidDataException("Select a saved application before attaching a product guide.");
        }

        // GetFileName strips any directory part of a client-supplied path, so "C:\docs\guide.docx"
        // becomes "guide.docx". A null or all-space name becomes empty and is rejected below.
        string safeFileName = Path.GetFileName(fileName?.Trim() ?? string.Empty);
        if (string.IsNullOrWhiteSpace(safeFileName) ||
            !string.Equals(Path.GetExtension(safeFileName), ".docx", StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidDataException("The product guide must be a Word .docx document.");
        }

        // The length is measured after trimming and stripping the path, so a long directory prefix
        // does not count.
        if (safeFileName.Length > MaximumFileNameLength)
        {
            throw new InvalidDataException($"The guide filename cannot exceed {MaximumFileNameLength} characters.");
        }

        // A blank version is stored as "1.0". Other text is trimmed first, so surrounding spaces
        // do not count toward the limit.
        string storedVersion = string.IsNullOrWhiteSpace(documentVersion) ? "1.0" : documentVersion.Trim();
        if (storedVersion.Length > MaximumVersionLength)
        {
            throw new InvalidDataException($"The guide version cannot exceed {MaximumVersionLength} characters.");
        }

        if (data is null || data.Length == 0)
        {
            throw new InvalidDataException("Choose a non-empty Word guide.");
        }

        // The size check comes before ValidateDocxPackage, so an oversized upload is never opened
        // as an archive.
        if (data.Length > MaximumDocumentBytes)
        {
            throw new InvalidDataException(
                "The Word guide cannot exceed " + FormatBytes(MaximumDocumentBytes) + ".");
        }

        ValidateDocxPackage(data);

        // SHA-256 gives 32 bytes, stored as 64 lowercase hex characters.
        string hash = Convert.ToHexString(SHA256.HashData(data)).ToLowerInvariant();
        ApplicationGuideMetadata metadata = new(
            applicationId,
            safeFileName,
            storedVersion,
            DocxContentType,
            data.LongLength,
            hash,
            updatedAtUtc.ToUniversalTime());
        return new ApplicationGuideDocument(metadata, data);
    }

    /// <summary>
    /// Formats a byte count using binary (1024-based) magnitudes for user-facing limits.
    /// </summary>
    public static string FormatBytes(long bytes) =>
        bytes switch
        {
            >= 1024 * 1024 => $"{bytes / 1024d / 1024d:0.#} MB",
            >= 1024 => $"{bytes / 1024d:0.#} KB",
            _ => bytes + " bytes"
        };

    /// <summary>
    /// Treats the bytes as a .docx only if they open as a ZIP and contain both
    /// "[Content_Types].xml" and "word/document.xml". Renaming a ZIP to .docx does not pass this
    /// check.
    /// </summary>
    private static void ValidateDocxPackage(byte[] data)
    {
        bool valid;
        try
        {
            using MemoryStream stream = new(data, false);
            using ZipArchive archive = new(stream, ZipArchiveMode.Read, false);
            valid = archive.GetEntry("[Content_Types].xml") is not null &&
                    archive.GetEntry("word/document.xml") is not null;
        }
        catch (InvalidDataException exception)
        {
            throw new InvalidDataException("The selected file is not a valid Word .docx document.", exception);
        }

        if (!valid)
        {
            throw new InvalidDataException("The selected file is not a valid Word .docx document.");
        }
    }
}
