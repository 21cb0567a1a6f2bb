/*
 * Issues and checks two kinds of signed, URL-friendly tokens, both laid out as base64url(payload)
 * + "." + base64url(HMAC-SHA256 signature). Channel tokens bind an application identifier to a
 * ClickOnce platform and carry no expiry. Preview tokens bind a release-access identifier to an
 * expiry time plus 16 random bytes. Each kind is signed with its own key derived from the
 * administrator API key, so a token of one kind fails validation as the other. Malformed input to
 * the Try methods is reported by returning false rather than by an exception.
 */
using Licensing_Domain.ReleaseAccess;
using System.Buffers.Binary;
using System.Security.Cryptography;
using System.Text;

namespace Licensing_Logic.ReleaseAccess;

/// <summary>
/// Creates and validates short-lived tokens used to expose one temporary private ClickOnce application over GET HTTPS.
/// </summary>
public sealed class PrivateClickOnceAccessTokenService
{
    /// <summary>
    /// Fixed purpose strings used as HMAC data to derive separate channel and preview keys from one
    /// administrator key. Changing either string invalidates every token of that kind already
    /// handed out.
    /// </summary>
    private static readonly byte[] ChannelKeyDerivationPurpose = Encoding.UTF8.GetBytes(
        "ElviNia.Licensing.PrivateClickOnceUpdateChannel.SigningKey.v2");
    private static readonly byte[] PreviewKeyDerivationPurpose = Encoding.UTF8.GetBytes(
        "ElviNia.Licensing.PrivateClickOnceAccess.SigningKey.v1");
    /// <summary>
    /// Leading byte of every channel payload; a correctly signed payload with any other first byte
    /// is rejected.
    /// </summary>
    private const byte ChannelTokenVersion = 2;
    /// <summary>
    /// A channel payload is 9 bytes: the version byte, then the application id and the platform as
    /// big-endian 32-bit integers. 9 bytes encode to 12 base64url characters with no padding.
    /// </summary>
    private const int ChannelPayloadLength = 1 + sizeof(int) + sizeof(int);
    private const byte PreviewTokenVersion = 1;
    /// <summary>
    /// A preview payload is 33 bytes: the version byte, the release-access id, the expiry in Unix
    /// seconds, then 16 random bytes. 33 bytes encode to 44 characters.
    /// </summary>
    private const int PreviewPayloadLength = 1 + sizeof(long) + sizeof(long) + 16;
    /// <summary>
    /// Size of HMAC-SHA256 output; 32 bytes encode to 44 base64 characters, 43 once the single "="
    /// is trimmed.
    /// </summary>
    private const int SignatureLength = 32;
    private readonly byte[] _channelSigningKey;
    private readonly byte[] _previewSigningKey;

    /// <summary>
    /// Initializes a new signer from the configured administrator gate key.
    /// </summary>
    /// <param name="administratorApiKey">The already loaded administrator API key.</param>
    public PrivateClickOnceAccessTokenService(string administratorApiKey)
    {
        if (string.IsNullOrWhiteSpace(administratorApiKey))
        {
            throw new InvalidOperationException("The licensing administrator API key is required for private ClickOnce access.");
        }

        // The key is trimmed before encoding, so keys that differ only by surrounding whitespace
        // produce the same signing keys.
        byte[] administratorKeyMaterial = Encoding.UTF8.GetBytes(administratorApiKey.Trim());
        // The administrator key is the HMAC key and the purpose string is the data, giving a
        // 32-byte key per purpose. Only these derived keys are stored in fields.
        _channelSigningKey = HMACSHA256.HashData(administratorKeyMaterial, ChannelKeyDerivationPurpose);
        _previewSigningKey = HMACSHA256.HashData(administratorKeyMaterial, PreviewKeyDerivationPurpose);
    }

    /// <summary>
    /// Creates a non-revocable token for one application and one private installer platform.
    /// </summary>
    /// <param name="applicationId">The licensing application identifier.</param>
    /// <param name="platform">The ClickOnce platform carried by the token.</param>
    /// <returns>An unpadded base64url token.</returns>
    public string CreateToken(int applicationId, ApplicationReleasePlatform platform)
    {
        if (applicationId <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(applicationId));
        }

        // Platforms other than AnyCpu, X64 and X86 throw before anything is signed.
        EnsureClickOncePlatform(platform);
        Span<byte> payload = stackalloc byte[ChannelPayloadLength];
        payload[0] = ChannelTokenVersion;
        BinaryPrimitives.WriteInt32BigEndian(payload.Slice(1, sizeof(int)), applicationId);
        // The enum is written as its integer value, so renumbering ApplicationReleasePlatform
        // members changes what existing tokens decode to.
        BinaryPrimitives.WriteInt32BigEndian(payload.Slice(1 + sizeof(int), sizeof(int)), (int)platform);
        byte[] signature = HMACSHA256.HashData(_channelSigningKey, payload);
        // The signature covers the raw payload bytes, not their encoded text.
        return Base64UrlEncode(payload) + "." + Base64UrlEncode(signature);
    }

    /// <summary>
    /// Verifies a token using HMAC, explicit versioning and a constant-time signature comparison.
    /// </summary>
    /// <param name="token">The candidate access token.</param>
    /// <param name="applicationId">The application identifier carried by a valid token.</param>
    /// <param name="platform">The ClickOnce platform carried by a valid token.</param>
    /// <returns><see langword="true"/> when the token is authentic; otherwise <see langword="false"/>.</returns>
    public bool TryValidateToken(
        string? token,
        out int applicationId,
        out ApplicationReleasePlatform platform)
    {
        applicationId = 0;
        platform = default;

        if (string.IsNullOrWhiteSpace(token))
        {
            return false;
        }

        // Exactly one dot, not at the start, is required. A missing dot gives -1, and inputs such
        // as ".abc" or "a.b.c" also fail here.
        int separator = token.IndexOf('.');
        if (separator <= 0 || separator != token.LastIndexOf('.'))
        {
            return false;
        }

        try
        {
            // Both bad lengths in Base64UrlDecode and bad characters in Convert.FromBase64String
            // surface as FormatException, caught below.
            byte[] payload = Base64UrlDecode(token[..separator]);
            byte[] signature = Base64UrlDecode(token[(separator + 1)..]);

            // The sizes are checked before hashing, so the HMAC is computed only over a 9-byte
            // payload.
            if (payload.Length != ChannelPayloadLength || signature.Length != SignatureLength)
            {
                return false;
            }

            byte[] expectedSignature = HMACSHA256.HashData(_channelSigningKey, payload);
            // FixedTimeEquals takes the same time wherever the bytes differ. The version byte is
            // tested only after the signature, so only payloads signed with the channel key reach
            // that test.
            if (!CryptographicOperations.FixedTimeEquals(signature, expectedSignature)
                || payload[0] != ChannelTokenVersion)
            {
                return false;
            }

            applicationId = BinaryPrimitives.ReadInt32BigEndian(payload.AsSpan(1, sizeof(int)));
            platform = (ApplicationReleasePlatform)BinaryPrimitives.ReadInt32BigEndian(
                payload.AsSpan(1 + sizeof(int), sizeof(int)));
            // A correctly signed payload still fails if the id is not positive or the platform is
            // not a ClickOnce one; in that case the out values keep what was decoded.
            return applicationId > 0 && IsClickOncePlatform(platform);
        }
        catch (FormatException)
        {
            applicationId = 0;
            platform = default;
            return false;
        }
    }

    /// <summary>
    /// Creates a signed, expiring preview token for one published release resource.
    /// </summary>
    public string CreatePreviewToken(long applicationReleaseAccessId, TimeSpan lifetime)
    {
        if (applicationReleaseAccessId <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(applicationReleaseAccessId));
        }

        // Zero or negative lifetimes are refused, so a new token is not already expired when it is
        // created.
        if (lifetime <= TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(lifetime));
        }

        Span<byte> payload = stackalloc byte[PreviewPayloadLength];
        payload[0] = PreviewTokenVersion;
        BinaryPrimitives.WriteInt64BigEndian(payload.Slice(1, sizeof(long)), applicationReleaseAccessId);
        // Expiry is stored as absolute Unix seconds: a 600-second lifetime created at second
        // 1,000,000 stores 1,000,600.
        BinaryPrimitives.WriteInt64BigEndian(
            payload.Slice(1 + sizeof(long), sizeof(long)),
            DateTimeOffset.UtcNow.Add(lifetime).ToUnixTimeSeconds());
        // The last 16 bytes are random; they are signed but never read back during validation.
        RandomNumberGenerator.Fill(payload.Slice(1 + sizeof(long) + sizeof(long)));

        byte[] signature = HMACSHA256.HashData(_previewSigningKey, payload);
        return Base64UrlEncode(payload) + "." + Base64UrlEncode(signature);
    }

    /// <summary>
    /// Verifies an expiring preview token without depending on a release channel slug.
    /// </summary>
    public bool TryValidatePreviewToken(string? token, out long applicationReleaseAccessId)
    {
        applicationReleaseAccessId = 0;
        // The length check rejects channel tokens, whose 9-byte payload cannot match the 33-byte
        // preview length, before any hashing.
        if (!TryDecodeToken(token, out byte[] payload, out byte[] signature)
            || payload.Length != PreviewPayloadLength
            || signature.Length != SignatureLength)
        {
            return false;
        }

        byte[] expectedSignature = HMACSHA256.HashData(_previewSigningKey, payload);
        if (!CryptographicOperations.FixedTimeEquals(signature, expectedSignature)
            || payload[0] != PreviewTokenVersion)
        {
            return false;
        }

        applicationReleaseAccessId = BinaryPrimitives.ReadInt64BigEndian(payload.AsSpan(1, sizeof(long)));
        long expiresAt = BinaryPrimitives.ReadInt64BigEndian(payload.AsSpan(1 + sizeof(long), sizeof(long)));
        // Expiry is inclusive: a token whose stored second equals the current Unix second still
        // validates.
        return applicationReleaseAccessId > 0 && expiresAt >= DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Splits on the single dot and decodes both halves; on any failure both outputs are empty
    /// arrays and false is returned.
    /// </summary>
    private static bool TryDecodeToken(string? token, out byte[] payload, out byte[] signature)
    {
        payload = Array.Empty<byte>();
        signature = Array.Empty<byte>();
        if (string.IsNullOrWhiteSpace(token))
        {
            return false;
        }

        int separator = token.IndexOf('.');
        if (separator <= 0 || separator != token.LastIndexOf('.'))
        {
            return false;
        }

        try
        {
            payload = Base64UrlDecode(token[..separator]);
            signature = Base64UrlDecode(token[(separator + 1)..]);
            return true;
        }
        catch (FormatException)
        {
            payload = Array.Empty<byte>();
            signature = Array.Empty<byte>();
            return false;
        }
    }

    private static void EnsureClickOncePlatform(ApplicationReleasePlatform platform)
    {
        if (!IsClickOncePlatform(platform))
        {
            throw new ArgumentOutOfRangeException(nameof(platform), "ClickOnce channels support Any CPU, x64, or x86.");
        }
    }

    private static bool IsClickOncePlatform(ApplicationReleasePlatform platform) => platform is
        ApplicationReleasePlatform.AnyCpu or ApplicationReleasePlatform.X64 or ApplicationReleasePlatform.X86;

    /// <summary>
    /// Standard base64 made URL-safe: padding is stripped, "+" becomes "-" and "/" becomes "_".
    /// </summary>
    private static string Base64UrlEncode(ReadOnlySpan<byte> value)
        => Convert.ToBase64String(value, Base64FormattingOptions.None)
            .TrimEnd('=')
            .Replace('+', '-')
            .Replace('/', '_');

    private static byte[] Base64UrlDecode(string value)
    {
        string padded = value.Replace('-', '+').Replace('_', '/');
        // Restores the padding removed by Base64UrlEncode. A remainder of 1 cannot come from any
        // byte count, so it is rejected as malformed.
        padded = (padded.Length % 4) switch
        {
            0 => padded,
            2 => padded + "==",
            3 => padded + "=",
            _ => throw new FormatException("The token is not valid Base64Url data."),
        };

        return Convert.FromBase64String(padded);
    }
}
