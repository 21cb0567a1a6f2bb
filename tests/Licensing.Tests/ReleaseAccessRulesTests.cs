/*
 * Checks local release-access rules with no server. The publish request validator trims and
 * normalises fields and names the field that is wrong. Private ClickOnce access tokens and preview
 * tokens must be refused when tampered with, keyed differently or expired. The manifest service
 * rewrites only the deployment provider. The guide rules turn an uploaded docx into a document
 * with metadata.
 */
using System.IO.Compression;
using System.Text;
using Licensing_Domain.ReleaseAccess;
using Licensing_Logic.ApplicationGuides;
using Licensing_Logic.ReleaseAccess;
using Xunit;

namespace Licensing.Tests;

/// <summary>Local release-access rules.</summary>
public class ReleaseAccessRulesTests
{
    /// <summary>
    /// A valid request carrying padding and a leading zero, so the copy shows the normalising:
    /// token and label trimmed, version 01.2.0 read as 1.2.0.
    /// </summary>
    private static ApplicationReleasePublishRequest Request() => new()
    {
        ApplicationId = 1004, UploadToken = " staged-1 ", Version = "01.2.0", Label = " Setup ",
        AccessKind = ApplicationReleaseAccessKind.ClickOnceInstall, Platform = ApplicationReleasePlatform.X64,
        AdministratorActor = "admin",
    };

    [Fact]
    public void PublishRequestValidatorNormalizesAValidRequestAndNamesEachWrongField()
    {
        var policy = new ApplicationReleaseAccessPolicy(false);
        var copy = ApplicationReleasePublishRequestValidator.ValidateAndCopy(Request(), policy);
        Assert.Equal(("staged-1", "1.2.0", "Setup", ApplicationReleasePlatform.X64), (copy.UploadToken, copy.Version, copy.Label, copy.Platform));

        (Action<ApplicationReleasePublishRequest> spoil, string field)[] cases =
        [
            (r => r.ApplicationId = 0, "ApplicationId"),
            (r => r.AccessKind = ApplicationReleaseAccessKind.ExternalUrl, "AccessKind"),
            (r => r.UploadToken = " ", "UploadToken"),
            (r => r.Label = "", "Label"),
            (r => r.Version = "1.x", "version"),
        ];
        // Each case spoils one field of a fresh valid request. The ArgumentException's ParamName
        // must name that field; the bad version is named in lower case.
        foreach (var (spoil, field) in cases)
        {
            var request = Request();
            spoil(request);
            Assert.Equal(field, Assert.ThrowsAny<ArgumentException>(() => ApplicationReleasePublishRequestValidator.ValidateAndCopy(request, policy)).ParamName);
        }

        // With the policy built from false, asking to override an existing release is refused with
        // InvalidOperationException rather than an argument error.
        var overriding = Request();
        overriding.OverrideExisting = true;
        Assert.Throws<InvalidOperationException>(() => ApplicationReleasePublishRequestValidator.ValidateAndCopy(overriding, policy));
    }

    [Fact]
    public async Task PrivateClickOnceTokensValidateOnlyUntamperedUnexpiredAndWithTheirKey()
    {
        var service = new PrivateClickOnceAccessTokenService("admin-key");
        string token = service.CreateToken(5, ApplicationReleasePlatform.X64);
        Assert.True(service.TryValidateToken(token, out int applicationId, out var platform));
        Assert.Equal((5, ApplicationReleasePlatform.X64), (applicationId, platform));
        // Changing only the first character makes the token fail. An untouched token also fails
        // under another key, so the key takes part in validation.
        string tampered = (token[0] == 'A' ? 'B' : 'A') + token[1..];
        Assert.False(service.TryValidateToken(tampered, out _, out _));
        Assert.False(new PrivateClickOnceAccessTokenService("other-key").TryValidateToken(token, out _, out _));

        string preview = service.CreatePreviewToken(9, TimeSpan.FromMinutes(5));
        Assert.True(service.TryValidatePreviewToken(preview, out long accessId));
        Assert.Equal(9, accessId);
        // The preview token is refused when its second-last character is changed.
        Assert.False(service.TryValidatePreviewToken(preview[..^2] + (preview[^2] == 'A' ? "B" : "A") + preview[^1], out _));

        // A 1 ms lifetime followed by a 2.1 second wait. The token is otherwise untouched, so its
        // refusal can only come from expiry.
        string shortLived = service.CreatePreviewToken(9, TimeSpan.FromMilliseconds(1));
        await Task.Delay(2100);
        Assert.False(service.TryValidatePreviewToken(shortLived, out _));
    }

    [Fact]
    public async Task ManifestServiceRewritesOnlyTheDeploymentProvider()
    {
        // A minimal unsigned manifest whose deploymentProvider points elsewhere. The rewrite must
        // change only that codebase and keep the deployment element's attributes.
        const string manifest = """
            <?xml version="1.0" encoding="utf-8"?>
            <asmv1:assembly xmlns="urn:schemas-microsoft-com:asm.v2" xmlns:asmv1="urn:schemas-microsoft-com:asm.v1">
              <deployment install="true"><deploymentProvider codebase="https://old.example/app.application" /></deployment>
            </asmv1:assembly>
            """;
        var service = new PrivateClickOnceManifestService();
        byte[] rewritten = await service.RewriteDeploymentProviderAsync(
            new MemoryStream(Encoding.UTF8.GetBytes(manifest)), new Uri("https://127.0.0.1/private/t0k3n/app.application"), default);
        string text = Encoding.UTF8.GetString(rewritten);
        Assert.Contains("""<deploymentProvider codebase="https://127.0.0.1/private/t0k3n/app.application" />""", text);
        Assert.Contains("""<deployment install="true">""", text);

        // Adding an XML-DSig Signature element makes the service refuse the rewrite with
        // InvalidOperationException. Changing a signed manifest would break its signature.
        string signed = manifest.Replace("</asmv1:assembly>", """<Signature xmlns="http://www.w3.org/2000/09/xmldsig#" /></asmv1:assembly>""");
        await Assert.ThrowsAsync<InvalidOperationException>(() => service.RewriteDeploymentProviderAsync(
            new MemoryStream(Encoding.UTF8.GetBytes(signed)), new Uri("https://127.0.0.1/x"), default));
    }

    [Fact]
    public void GuideRulesAcceptADocxAndRefuseOtherFiles()
    {
        // Builds an in-memory zip of empty entries with the given names. The archive is disposed
        // before ToArray so its central directory is written.
        byte[] Zip(params string[] entries)
        {
            using var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                foreach (var entry in entries)
                    zip.CreateEntry(entry);
            return stream.ToArray();
        }

        // Two entries, [Content_Types].xml and word/document.xml, pass as a docx. The folder part
        // of the given path is dropped, a blank version becomes 1.0, and Sha256 is the lower-case
        // hex SHA-256 of the bytes.
        byte[] docx = Zip("[Content_Types].xml", "word/document.xml");
        var document = ApplicationGuideRules.CreateDocument(7, "../guides/Guide.docx", " ", docx, DateTime.UtcNow);
        Assert.Equal(("Guide.docx", "1.0", docx.LongLength), (document.Metadata.FileName, document.Metadata.DocumentVersion, document.Metadata.Length));
        Assert.Equal(Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(docx)).ToLowerInvariant(), document.Metadata.Sha256);

        // A non-docx name is refused even with docx bytes. A zip lacking word/document.xml is
        // refused even with a docx name. Both fail as InvalidDataException.
        Assert.Throws<InvalidDataException>(() => ApplicationGuideRules.CreateDocument(7, "Guide.pdf", "1", docx, DateTime.UtcNow));
        Assert.Throws<InvalidDataException>(() => ApplicationGuideRules.CreateDocument(7, "Guide.docx", "1", Zip("[Content_Types].xml"), DateTime.UtcNow));
    }
}
