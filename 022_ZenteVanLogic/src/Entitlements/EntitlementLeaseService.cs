/*
 * Issues and checks signed offline entitlement leases. IssueAsync asks the repository how long the
 * customer's entitlement runs, limits the requested lease to that and to the configured maximum,
 * and gathers the lease policies. It then serializes the payload to UTF-8 JSON, signs those bytes
 * with the configured RSA private key using PSS and SHA-256, and records the lease. The static
 * Verify reverses this using only a public PEM, which GetPublicKey derives from the same private
 * key.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Logic.Entitlements;

public sealed class EntitlementLeaseService
{
    private readonly IZenteVanRepository repository_;
    private readonly EntitlementLeaseOptions options_;

    public EntitlementLeaseService(IZenteVanRepository repository, EntitlementLeaseOptions options) =>
        (repository_, options_) = (repository, options);

    public bool IsConfigured => options_.IsConfigured;

    public EntitlementLeaseKey GetPublicKey()
    {
        if (!IsConfigured) throw new InvalidOperationException("Entitlement lease signing is not configured.");
        using var rsa = RSA.Create();
        // The public key is not stored separately; it is taken from the private key, so it always
        // matches the signing key.
        rsa.ImportFromPem(options_.PrivateKeyPem);
        return new EntitlementLeaseKey(options_.KeyId.Trim(), rsa.ExportSubjectPublicKeyInfoPem());
    }

    public async Task<SignedEntitlementLease> IssueAsync(
        EntitlementLeaseRequest request,
        CancellationToken cancellationToken = default)
    {
        if (!IsConfigured) throw new InvalidOperationException("Entitlement lease signing is not configured.");
        if (string.IsNullOrWhiteSpace(request.CustomerKey) || string.IsNullOrWhiteSpace(request.ProductCode) || string.IsNullOrWhiteSpace(request.BindingKey))
            throw new InvalidOperationException("Customer, product, and binding identity are required.");

        var now = DateTime.UtcNow;
        var maximumExpiry = await repository_.GetMaximumOfflineLeaseExpiryAsync(
            request.CustomerKey, request.ProductCode, now, cancellationToken);
        // Partial minutes are dropped: 90 seconds left gives 1.5, which becomes 1.
        var entitlementMinutes = (int)Math.Floor((maximumExpiry - now).TotalMinutes);
        // This check also keeps the upper bound below at 1 or more, so Math.Clamp never gets a
        // maximum smaller than its minimum.
        if (entitlementMinutes < 1) throw new InvalidOperationException("The entitlement expires before a new offline lease can be issued.");

        // Example: requesting 500 with a 240 maximum and 100 entitlement minutes gives min(240,
        // 100) = 100. A maximum of zero or less is raised to 1.
        var minutes = Math.Clamp(request.RequestedMinutes, 1, Math.Min(Math.Max(1, options_.MaximumLeaseMinutes), entitlementMinutes));
        var policies = await repository_.ListLeasePoliciesAsync(request, now, cancellationToken);
        if (policies.Count == 0) throw new InvalidOperationException("No offline-capable entitlement is available for this binding.");

        var expires = now.AddMinutes(minutes);
        var payload = new EntitlementLeasePayload(
            options_.Issuer, request.ProductCode, request.CustomerKey, request.ProductCode, request.Binding,
            request.BindingKey, request.DeviceKey, Guid.NewGuid(), now,
            expires > maximumExpiry ? maximumExpiry : expires, options_.KeyId, policies);
        var json = JsonSerializer.Serialize(payload);
        var payloadBytes = Encoding.UTF8.GetBytes(json);
        using var rsa = RSA.Create();
        rsa.ImportFromPem(options_.PrivateKeyPem);
        var signature = rsa.SignData(payloadBytes, HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
        // The hash is taken over the exact bytes that were signed. If recording fails, no lease is
        // returned.
        await repository_.RecordLeaseAsync(payload, Convert.ToHexString(SHA256.HashData(payloadBytes)), cancellationToken);
        return new SignedEntitlementLease(
            Convert.ToBase64String(payloadBytes), Convert.ToBase64String(signature),
            "RSASSA-PSS-SHA256", options_.KeyId, payload.ExpiresUtc);
    }

    public static bool Verify(SignedEntitlementLease lease, string publicKeyPem, out EntitlementLeasePayload? payload)
    {
        payload = null;
        try
        {
            var payloadBytes = Convert.FromBase64String(lease.ProtectedPayload);
            using var rsa = RSA.Create();
            rsa.ImportFromPem(publicKeyPem);
            // The signature is checked on the raw bytes before any JSON is parsed.
            if (!rsa.VerifyData(payloadBytes, Convert.FromBase64String(lease.Signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pss))
                return false;
            payload = JsonSerializer.Deserialize<EntitlementLeasePayload>(payloadBytes);
            return payload is not null && payload.ExpiresUtc >= DateTime.UtcNow && string.Equals(payload.KeyId, lease.KeyId, StringComparison.Ordinal);
        }
        catch { return false; }
    }
}
