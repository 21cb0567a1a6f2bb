/*
 * Checks that an issued entitlement lease verifies against the service's public key and is refused
 * once its payload, key id or expiry changes. It also checks that the password hasher accepts only
 * the original password with the original hash. The lease service gets a fresh RSA key and a
 * repository built as a DispatchProxy, so every repository call it makes lands in
 * LeaseRepository.Invoke.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Logic.Entitlements;
using ZenteVan.Logic.Identity;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Tests;

public class LeaseAndPasswordTests
{
    [Fact]
    public async Task Lease_IsSignedAndVerifiedAndRefusedWhenTamperedOrExpired()
    {
        using var key = RSA.Create(2048);
        var repository = DispatchProxy.Create<IZenteVanRepository, LeaseRepository>();
        var service = new EntitlementLeaseService(repository, new EntitlementLeaseOptions { KeyId = "test-key", PrivateKeyPem = key.ExportRSAPrivateKeyPem() });
        // The request asks for 60 minutes bound to DEV-1. The proxy allows offline expiry up to a
        // day ahead, so the lease should expire about an hour from now, which is checked with a
        // minute of slack on either side.
        var lease = await service.IssueAsync(new EntitlementLeaseRequest("C1", "P1", EntitlementLeaseBinding.Device, "DEV-1", 60, "DEV-1"));
        var publicKey = service.GetPublicKey();

        Assert.True(EntitlementLeaseService.Verify(lease, publicKey.PublicKeyPem, out var payload));
        Assert.Equal("DEV-1", payload!.BindingKey);
        Assert.InRange(payload.ExpiresUtc, DateTime.UtcNow.AddMinutes(59), DateTime.UtcNow.AddMinutes(61));

        // The payload bytes are changed but not signed again, so the old signature no longer
        // matches them.
        var tampered = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(Convert.FromBase64String(lease.ProtectedPayload)).Replace("DEV-1", "DEV-2"));
        Assert.False(EntitlementLeaseService.Verify(lease with { ProtectedPayload = Convert.ToBase64String(tampered) }, publicKey.PublicKeyPem, out _));
        Assert.False(EntitlementLeaseService.Verify(lease with { KeyId = "other" }, publicKey.PublicKeyPem, out _));
        // Correctly signed, but expired.
        var expired = JsonSerializer.SerializeToUtf8Bytes(payload with { ExpiresUtc = DateTime.UtcNow.AddMinutes(-1) });
        // The new payload is signed with the same key, using SHA-256 and PSS, so only the past
        // expiry can make Verify return false.
        var signature = key.SignData(expired, HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
        Assert.False(EntitlementLeaseService.Verify(lease with { ProtectedPayload = Convert.ToBase64String(expired), Signature = Convert.ToBase64String(signature) }, publicKey.PublicKeyPem, out _));
    }

    [Fact]
    public void PasswordHasher_VerifiesOnlyTheRightPassword()
    {
        var hasher = new PlatformPasswordHasher();
        var hash = hasher.Hash("correct horse 42");
        Assert.True(hasher.Verify("correct horse 42", hash));
        Assert.False(hasher.Verify("correct horse 43", hash));
        // A stored hash string altered in that part must not verify, even with the right password.
        Assert.False(hasher.Verify("correct horse 42", hash.Replace("100000", "1000")));
    }

    /// <summary>Answers the three store calls lease issuing makes: an entitlement open for a day and one offline policy.</summary>
    public class LeaseRepository : DispatchProxy
    {
        /// <summary>
        /// Dispatches on the method name. Any other repository call throws NotSupportedException,
        /// so a new store call made during issuing fails the test instead of passing silently.
        /// </summary>
        protected override object? Invoke(MethodInfo? method, object?[]? args) => method!.Name switch
        {
            nameof(IZenteVanRepository.GetMaximumOfflineLeaseExpiryAsync) => Task.FromResult(DateTime.UtcNow.AddDays(1)),
            nameof(IZenteVanRepository.ListLeasePoliciesAsync) => Task.FromResult<IReadOnlyList<EntitlementLeasePolicy>>([new("application.access", [])]),
            nameof(IZenteVanRepository.RecordLeaseAsync) => Task.CompletedTask,
            _ => throw new NotSupportedException(method.Name)
        };
    }
}
