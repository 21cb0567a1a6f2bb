/*
 * Reads every runtime option from the settings repository and builds a typed, fully checked
 * settings object. It fails at startup rather than running with defaults. Each key is looked up by
 * name in a case-insensitive copy of the stored values, and one small parser per value type checks
 * it. The first missing or malformed key throws InvalidOperationException, and the message tells
 * the operator to run the runtime-settings migration. One rule spans two keys: the expanded-size
 * limit may not be below the upload limit.
 */
using System.Globalization;
using System.Text.Json;
using Licensing_Domain.Configuration;

namespace Licensing_Logic.Configuration;

/// <summary>
/// Loads and validates non-secret runtime options from the operational settings store.
/// </summary>
public sealed class LicensingRuntimeSettingsService(ILicensingSettingsRepository repository)
{
    /// <summary>
    /// Returns every required option, rejecting each missing or malformed value.
    /// </summary>
    public async Task<LicensingRuntimeSettings> LoadRequiredAsync(CancellationToken cancellationToken = default)
    {
        IReadOnlyDictionary<string, string> loaded = await repository.GetAllAsync(cancellationToken);
        // The copy makes lookups ignore key casing. Two stored keys that differ only by case would
        // collide here and make the constructor throw.
        Dictionary<string, string> values = new(loaded, StringComparer.OrdinalIgnoreCase);

        // Values are parsed in initializer order, so only the first bad key is reported, even when
        // several are wrong.
        LicensingRuntimeSettings result = new()
        {
            LicensingAdmin = new LicensingAdminRuntimeSettings
            {
                RequireAuthentication =
                    Boolean(values, "LicensingAdmin:RequireAuthentication"),
                AllowedWindowsGroups =
                    StringArray(values, "LicensingAdmin:AllowedWindowsGroups")
            },
            ApplicationReleaseStorage = new ApplicationReleaseStorageRuntimeSettings
            {
                RootPath = NonEmpty(values, "ApplicationReleaseStorage:RootPath"),
                PublicBaseUrl =
                    AbsoluteUrl(values, "ApplicationReleaseStorage:PublicBaseUrl"),
                MaximumUploadBytes =
                    Long(values, "ApplicationReleaseStorage:MaximumUploadBytes", 1),
                MaximumExpandedBytes =
                    Long(values, "ApplicationReleaseStorage:MaximumExpandedBytes", 1),
                MaximumArchiveEntries =
                    Integer(values, "ApplicationReleaseStorage:MaximumArchiveEntries", 1)
            },
            ApplicationReleaseAccess = new ApplicationReleaseAccessRuntimeSettings
            {
                AllowPackageOverride =
                    Boolean(values, "ApplicationReleaseAccess:AllowPackageOverride")
            }
        };

        // For example, an upload limit of 100 with an expanded limit of 50 is rejected. Equal
        // values are allowed.
        if (result.ApplicationReleaseStorage.MaximumExpandedBytes <
            result.ApplicationReleaseStorage.MaximumUploadBytes)
        {
            throw Invalid(
                "ApplicationReleaseStorage:MaximumExpandedBytes",
                "must be at least the maximum upload size");
        }

        return result;
    }

    private static string Required(
        IReadOnlyDictionary<string, string> values,
        string key)
    {
        // A key that is present with an empty value passes this check. Only the typed parsers or
        // NonEmpty then reject it.
        if (!values.TryGetValue(key, out string? value))
        {
            throw Invalid(key, "is missing");
        }

        return value;
    }

    private static string NonEmpty(
        IReadOnlyDictionary<string, string> values,
        string key)
    {
        string value = Required(values, key).Trim();
        // A value made only of spaces trims to empty and is rejected.
        return value.Length > 0 ? value : throw Invalid(key, "must not be empty");
    }

    private static bool Boolean(
        IReadOnlyDictionary<string, string> values,
        string key)
    {
        // bool.TryParse accepts "true" or "false" in any letter case. Values such as "1" or "yes"
        // are rejected.
        return bool.TryParse(Required(values, key), out bool result)
            ? result
            : throw Invalid(key, "must be true or false");
    }

    private static int Integer(
        IReadOnlyDictionary<string, string> values,
        string key,
        int minimum)
    {
        // Invariant culture with NumberStyles.Integer allows a sign but no group separators, so
        // "1,000" fails. With minimum 1, "0" also fails.
        return int.TryParse(
            Required(values, key),
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out int result) && result >= minimum
            ? result
            : throw Invalid(key, $"must be an integer greater than or equal to {minimum}");
    }

    private static long Long(
        IReadOnlyDictionary<string, string> values,
        string key,
        long minimum)
    {
        return long.TryParse(
            Required(values, key),
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out long result) && result >= minimum
            ? result
            : throw Invalid(key, $"must be an integer greater than or equal to {minimum}");
    }

    private static IReadOnlyList<string> StringArray(
        IReadOnlyDictionary<string, string> values,
        string key)
    {
        try
        {
            // A JSON null gives an empty list. Blank entries are dropped, the rest are trimmed,
            // and duplicates that differ only by case keep their first spelling, so [" Admins ",
            // "admins", ""] becomes ["Admins"]. JSON that is not a string array, such as a number,
            // throws JsonException.
            return JsonSerializer.Deserialize<List<string>>(Required(values, key)) is { } array
                ? [.. array.Where(static value => !string.IsNullOrWhiteSpace(value)).Select(static value => value.Trim()).Distinct(StringComparer.OrdinalIgnoreCase)]
                : [];
        }
        catch (JsonException)
        {
            throw Invalid(key, "must be a JSON string array");
        }
    }

    private static string AbsoluteUrl(
        IReadOnlyDictionary<string, string> values,
        string key)
    {
        string value = NonEmpty(values, key).TrimEnd('/');
        return Uri.TryCreate(value, UriKind.Absolute, out Uri? uri)
            && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp)
            ? value
            : throw Invalid(key, "must be an absolute HTTP or HTTPS URL");
    }

    /// <summary>
    /// This builds the exception but does not throw it, so callers can use it inside throw
    /// expressions.
    /// </summary>
    private static InvalidOperationException Invalid(string key, string reason)
    {
        return new InvalidOperationException(
            $"Database runtime setting '{key}' {reason}. Run the licensing runtime-settings migration before starting this application.");
    }
}
