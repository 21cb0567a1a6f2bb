/*
 * Holds a signing-key string per named schema, empty by default, and looks one up by schema name.
 */
namespace Licensing_Domain.Configuration;

public sealed class LicensingSigningKeyRuntimeSettings
{
    public string Standard { get; init; } = string.Empty;
    public string Stream { get; init; } = string.Empty;
    public string DataManagement { get; init; } = string.Empty;
    public string PMS { get; init; } = string.Empty;
    public string Restaurant { get; init; } = string.Empty;

    /// <summary>
    /// Matching is case-sensitive: "pms" yields null, while a known schema whose key was never set
    /// yields an empty string.
    /// </summary>
    public string? Get(string schemaName) => schemaName switch
    {
        "Standard" => Standard,
        "Stream" => Stream,
        "DataManagement" => DataManagement,
        "PMS" => PMS,
        "Restaurant" => Restaurant,
        _ => null
    };
}
