/*
 * Defines immutable records for an entitlement lease: the payload's claims, the signed form that
 * carries a protected payload with its signature, and a public key given as PEM text.
 */
using System;
using System.Collections.Generic;

#nullable enable

namespace ZenteVan.Domain.Entitlements;

public sealed record EntitlementLeasePayload(
    string Issuer,
    string Audience,
    string CustomerKey,
    string ProductCode,
    EntitlementLeaseBinding Binding,
    string BindingKey,
    string DeviceKey,
    Guid LeaseId,
    DateTime IssuedUtc,
    DateTime ExpiresUtc,
    string KeyId,
    IReadOnlyList<EntitlementLeasePolicy> Entitlements);

/// <summary>
/// KeyId and ExpiresUtc also appear in the payload record. Here they sit beside ProtectedPayload as
/// plain fields.
/// </summary>
public sealed record SignedEntitlementLease(
    string ProtectedPayload,
    string Signature,
    string Algorithm,
    string KeyId,
    DateTime ExpiresUtc);

public sealed record EntitlementLeaseKey(string KeyId, string PublicKeyPem);
