using System.Xml.Linq;

namespace Licensing_Logic.ReleaseAccess;

/// <summary>
/// Reads and rewrites a ClickOnce deployment manifest for temporary internal client bootstrap.
/// </summary>
public sealed class PrivateClickOnceManifestService
{
    /// <summary>
    /// Upper bound of 4 MiB, 4194304 bytes, on the buffered manifest.
    /// </summary>
    private const int MaximumManifestBytes = 4 * 1024 * 1024;

    /// <summary>
    /// Reads a ClickOnce deployment manifest and rewrites only its deployment provider URI.
    /// </summary>
    /// <param name="manifest">The readable deployment manifest stream.</param>
    /// <param name="privateProviderUri">The token-bearing absolute HTTPS provider URI.</param>
    /// <param name="cancellationToken">The manifest transfer cancellation token.</param>
    /// <returns>The rewritten manifest bytes.</returns>
    public async Task<byte[]> RewriteDeploymentProviderAsync(
        Stream manifest,
        Uri privateProviderUri,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(manifest);
        ArgumentNullException.ThrowIfNull(privateProviderUri);

        using MemoryStream buffer = new();
        // The whole stream is copied before the size check, so the limit bounds parsing, not
        // reading.
        await manifest.CopyToAsync(buffer, cancellationToken);
        if (buffer.Length > MaximumManifestBytes)
        {
            throw new InvalidOperationException("The ClickOnce deployment manifest is unexpectedly large.");
        }

        // Rewind is required or the parser would start at the end of the buffer.
        buffer.Position = 0;
        XDocument document = await XDocument.LoadAsync(
            buffer,
            LoadOptions.PreserveWhitespace,
            cancellationToken);

        // Any XML-DSig signature is refused, since changing the codebase would break it.
        if (document.Descendants().Any(element =>
            string.Equals(element.Name.LocalName, "Signature", StringComparison.Ordinal)
            && string.Equals(
                element.Name.NamespaceName,
                "http://www.w3.org/2000/09/xmldsig#",
                StringComparison.Ordinal)))
        {
            throw new InvalidOperationException(
                "Signed ClickOnce manifests cannot be rewritten for temporary private installation.");
        }

        // SingleOrDefault throws if more than one deploymentProvider exists, matched by local name
        // in any namespace.
        XElement? deploymentProvider = document.Descendants()
            .SingleOrDefault(element => string.Equals(
                element.Name.LocalName,
                "deploymentProvider",
                StringComparison.Ordinal));
        if (deploymentProvider is null)
        {
            throw new InvalidOperationException("The ClickOnce deployment manifest has no deployment provider.");
        }

        // Only the codebase attribute changes; it is created if absent.
        deploymentProvider.SetAttributeValue("codebase", privateProviderUri.AbsoluteUri);

        using MemoryStream rewritten = new();
        // Formatting is disabled so the preserved original whitespace is written back unchanged.
        await document.SaveAsync(rewritten, SaveOptions.DisableFormatting, cancellationToken);
        return rewritten.ToArray();
    }
}
