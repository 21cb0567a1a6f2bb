using System.Globalization;

namespace Licensing_Domain.ReleaseAccess;

/// <summary>
/// Release versions of one to four dot-separated numbers, such as "1.2" or "2024.10.3.7".
/// </summary>
public static class DottedVersion
{
    /// <summary>
    /// Returns the version without blanks or leading zeros ("01.2 " gives "1.2") and a key that
    /// sorts versions by ordinal comparison (each part as ten digits). Anything else throws.
    /// </summary>
    public static (string Normalized, string SortKey) NormalizeRequired(string? version)
    {
        string[] parts = (version ?? "").Trim().Split('.');
        if (parts.Length is < 1 or > 4
            || parts.Any(part => part.Length == 0 || !part.All(char.IsDigit)
                                 || !int.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out _)))
        {
            throw new ArgumentException("A version of one to four dot-separated numbers is required, such as 1.2.0.", nameof(version));
        }

        int[] numbers = parts.Select(part => int.Parse(part, CultureInfo.InvariantCulture)).ToArray();
        return (string.Join(".", numbers),
            string.Join(".", numbers.Select(number => number.ToString("D10", CultureInfo.InvariantCulture))));
    }
}
