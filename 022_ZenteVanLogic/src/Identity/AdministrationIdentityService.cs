/*
 * Signs in platform users by normalized user name and password hash, registers customer accounts,
 * and issues and checks random session and email-verification tokens. Sign-in checks input,
 * account state, lockout and password in that order, and reports each failed password to the
 * repository along with the lockout settings. Customer sign-in reuses that path, then also
 * requires a membership and a verified email. Only SHA-256 hex hashes of session and verification
 * tokens reach the repository; the plain tokens go back to the caller. Registration validates
 * name, email and password before storing a new PBKDF2 hash.
 */
using System.Security.Cryptography;
using System.Net.Mail;
using System.Text;
using ZenteVan.Domain.Identity;
using ZenteVan.Logic.Repositories;

namespace ZenteVan.Logic.Identity;

/// <summary>Validates platform administrator identities without writing, logging, or returning the submitted password.</summary>
public sealed class AdministrationIdentityService
{
    /// <summary>
    /// Handed to the repository on each failed password, together with the threshold of 5 below.
    /// </summary>
    private static readonly TimeSpan LockoutDuration = TimeSpan.FromMinutes(15);
    private const int LockoutThreshold = 5;
    private readonly IZenteVanRepository repository;
    private readonly PlatformPasswordHasher passwordHasher;

    /// <summary>Creates the identity service from an injected repository and password verifier.</summary>
    public AdministrationIdentityService(IZenteVanRepository repository, PlatformPasswordHasher passwordHasher)
    {
        this.repository = repository;
        this.passwordHasher = passwordHasher;
    }

    /// <summary>Returns authenticated identity evidence, or null for any invalid or unavailable credential state.</summary>
    public async Task<AuthenticatedIdentity?> SignInAsync(AdministrationSignInRequest request, CancellationToken cancellationToken = default)
    {
        var normalized = NormalizeSignIn(request.UserName);
        // A null user name normalizes to empty and is rejected here, as is any ClientKind value
        // outside the enum.
        if (normalized.Length == 0 || string.IsNullOrWhiteSpace(request.Password) || !Enum.IsDefined(request.ClientKind)) return null;

        var user = await repository.FindUserByNormalizedSignInAsync(normalized, cancellationToken);
        // IsActive is stored as an integer, and only the value 1 counts as active.
        if (user is null || user.IsActive != 1) return null;
        var now = DateTime.UtcNow;
        // Checked before the password, so no failure is recorded while a lockout end is still in
        // the future.
        if (user.LockoutEndUtc > now) return null;
        var valid = passwordHasher.Verify(request.Password, user.PasswordHash);
        if (!valid)
        {
            await repository.RecordFailedSignInAsync(user.Id, now, LockoutThreshold, LockoutDuration, cancellationToken);
            return null;
        }
        await repository.RecordSuccessfulSignInAsync(user.Id, now, cancellationToken);

        var memberships = await repository.ListMembershipsAsync(user.Id, cancellationToken);
        return new AuthenticatedIdentity(user.Id, user.UserKey, user.UserName, user.DisplayName, user.Email, user.IsSuperAdmin == 1, memberships);
    }

    /// <summary>
    /// Trims and upper-cases, so " admin " becomes "ADMIN"; registration stores
    /// email.ToUpperInvariant() so the same lookup finds customers.
    /// </summary>
    private static string NormalizeSignIn(string value) => value?.Trim().ToUpperInvariant() ?? string.Empty;


    /// <summary>Authenticates only email-verified customer accounts with at least one membership and creates a database-backed application session token.</summary>
    public async Task<CustomerSignInResult?> SignInCustomerAsync(AdministrationSignInRequest request, CancellationToken cancellationToken = default)
    {
        // The caller's ClientKind is replaced, so customer sessions are always browser forms
        // sessions.
        var identity = await SignInAsync(request with { ClientKind = IdentityClientKind.BrowserFormsAuthentication }, cancellationToken);
        if (identity is null || identity.Memberships.Count == 0 || !await repository.IsEmailVerifiedAsync(identity.UserId, cancellationToken)) return null;
        // 48 random bytes encode to 64 Base64 characters with no padding, because 48 is divisible
        // by 3.
        var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(48));
        var createdUtc = DateTime.UtcNow;
        var expiresUtc = createdUtc.AddHours(8);
        // Only the hash is stored; the plain token exists just in the returned result.
        await repository.CreateSessionAsync(identity.UserId, IdentityClientKind.BrowserFormsAuthentication, HashToken(token), createdUtc, expiresUtc, cancellationToken);
        return new CustomerSignInResult(identity, token, expiresUtc);
    }

    /// <summary>Evaluates a client-presented application session credential against the hashed persisted session value.</summary>
    public Task<AuthenticatedIdentity?> AuthenticateSessionAsync(string accessToken, CancellationToken cancellationToken = default)
        => string.IsNullOrWhiteSpace(accessToken) ? Task.FromResult<AuthenticatedIdentity?>(null) : repository.FindIdentityBySessionTokenHashAsync(HashToken(accessToken), DateTime.UtcNow, cancellationToken);

    /// <summary>
    /// Gives 64 uppercase hex characters. Session and verification tokens share this function, so a
    /// presented token hashes to the same stored value.
    /// </summary>
    private static string HashToken(string token) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(token)));

    /// <summary>Registers a public customer account and returns a verification token for email delivery only.</summary>
    public async Task<CustomerRegistrationResult> RegisterCustomerAsync(CustomerRegistrationRequest request, CancellationToken cancellationToken = default)
    {
        // Any text in Website ends registration with a generic message.
        if (!string.IsNullOrWhiteSpace(request.Website)) return new(false, "The registration could not be accepted.", null);
        var email = request.Email.Trim();
        var displayName = request.DisplayName.Trim();
        var customerName = string.IsNullOrWhiteSpace(request.CompanyName) ? displayName : request.CompanyName.Trim();
        if (displayName.Length is < 2 or > 200 || email.Length is < 5 or > 320 || !MailAddress.TryCreate(email, out var parsedEmail) || !string.Equals(parsedEmail.Address, email, StringComparison.OrdinalIgnoreCase)) return new(false, "Enter a valid name and email address.", null);
        // "abcdefghi1" passes, with 10 characters, letters and a digit; "abcdefghij" fails because
        // it has no digit.
        if (request.Password.Length < 10 || !request.Password.Any(char.IsLetter) || !request.Password.Any(char.IsDigit)) return new(false, "Use at least 10 characters with letters and numbers.", null);
        var verificationToken = Convert.ToBase64String(RandomNumberGenerator.GetBytes(48));
        var created = await repository.CreateCustomerAccountAsync(displayName, email, email.ToUpperInvariant(), passwordHasher.Hash(request.Password), customerName, HashToken(verificationToken), DateTime.UtcNow.AddHours(24), cancellationToken);
        // The verification token is returned only when the repository reports the account as
        // created.
        return created ? new(true, "Check your email to verify the account before signing in.", verificationToken) : new(false, "An account already exists for this email address.", null);
    }

    /// <summary>Verifies a customer email address from a presented verification token.</summary>
    public Task<bool> VerifyCustomerEmailAsync(string token, CancellationToken cancellationToken = default) => string.IsNullOrWhiteSpace(token) ? Task.FromResult(false) : repository.VerifyCustomerEmailAsync(HashToken(token), DateTime.UtcNow, cancellationToken);
}
