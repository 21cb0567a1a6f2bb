using System.Security.Cryptography;

namespace ZenteVan.Logic.Identity;

/// <summary>Hashes and verifies operational credentials with salted PBKDF2-SHA512 without storing submitted values.</summary>
public sealed class PlatformPasswordHasher
{
    private const string Algorithm = "pbkdf2-sha512";
    /// <summary>
    /// Only new hashes use this count; Verify reads the count from each record, so raising it
    /// leaves existing records valid.
    /// </summary>
    private const int DefaultIterations = 100_000;
    private const int SaltBytes = 16;
    private const int HashBytes = 32;

    /// <summary>Produces a portable encoded credential record containing algorithm, work factor, salt, and digest.</summary>
    public string Hash(string password)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(password);
        var salt = RandomNumberGenerator.GetBytes(SaltBytes);
        var digest = Rfc2898DeriveBytes.Pbkdf2(password, salt, DefaultIterations, HashAlgorithmName.SHA512, HashBytes);
        // Example layout: pbkdf2-sha512$100000$<24-char salt>$<44-char digest>; Base64 never
        // contains '$', so the split in Verify yields exactly four parts.
        return $"{Algorithm}${DefaultIterations}${Convert.ToBase64String(salt)}${Convert.ToBase64String(digest)}";
    }

    /// <summary>Returns whether a supplied password matches a persisted encoded credential record without timing-dependent comparison.</summary>
    public bool Verify(string password, string encodedHash)
    {
        if (string.IsNullOrWhiteSpace(password) || string.IsNullOrWhiteSpace(encodedHash)) return false;
        var parts = encodedHash.Split('$');
        if (parts.Length != 4 || !string.Equals(parts[0], Algorithm, StringComparison.Ordinal)) return false;
        // Records below 10,000 iterations are rejected outright rather than verified.
        if (!int.TryParse(parts[1], out var iterations) || iterations < 10_000) return false;
        try
        {
            var salt = Convert.FromBase64String(parts[2]);
            var expected = Convert.FromBase64String(parts[3]);
            // The digest length comes from the stored record, so records with other output sizes
            // still compare correctly.
            var actual = Rfc2898DeriveBytes.Pbkdf2(password, salt, iterations, HashAlgorithmName.SHA512, expected.Length);
            return CryptographicOperations.FixedTimeEquals(actual, expected);
        }
        catch (FormatException)
        {
            return false;
        }
    }
}
