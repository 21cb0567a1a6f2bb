/*
 * Holds the issuer, key id, private key PEM and lease length limit used to sign offline leases.
 * Signing counts as configured only when both key id and PEM are non-blank.
 */
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Logic.Entitlements;

/// <summary>
/// Signing settings for offline desktop leases.
/// </summary>
public sealed class EntitlementLeaseOptions
{
    public string Issuer { get; set; } = "ElviNia RhoEntitlements";
    public string KeyId { get; set; } = string.Empty;
    /// <summary>PEM that contains the private signing key.</summary>
    public string PrivateKeyPem { get; set; } = string.Empty;
    public int MaximumLeaseMinutes { get; set; } = 10080;

    public bool IsConfigured => !string.IsNullOrWhiteSpace(KeyId) &&
                                !string.IsNullOrWhiteSpace(PrivateKeyPem);

    /// <summary>
    /// This is true when exactly one of the two is set, such as a KeyId with an empty PEM. It is
    /// false when both are blank.
    /// </summary>
    public bool IsPartiallyConfigured => string.IsNullOrWhiteSpace(KeyId) !=
                                         string.IsNullOrWhiteSpace(PrivateKeyPem);
}
