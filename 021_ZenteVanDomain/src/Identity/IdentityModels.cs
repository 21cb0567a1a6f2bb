namespace ZenteVan.Domain.Identity;

public sealed record AdministrationSignInRequest(string UserName, string Password, IdentityClientKind ClientKind);

public sealed record AuthenticatedCustomerMembership(string CustomerKey, string CustomerName);

public sealed record AuthenticatedIdentity(
    long UserId,
    string UserKey,
    string UserName,
    string DisplayName,
    string? Email,
    bool IsSuperAdmin,
    IReadOnlyList<AuthenticatedCustomerMembership> Memberships);

/// <summary>
/// AccessToken is the raw session token; only its hash is stored.
/// </summary>
public sealed record CustomerSignInResult(AuthenticatedIdentity Identity, string AccessToken, DateTime ExpiresUtc);

/// <summary>
/// Website is the hidden form field; a person leaves it empty.
/// </summary>
public sealed record CustomerRegistrationRequest(
    string Email,
    string DisplayName,
    string? CompanyName,
    string Password,
    string? Website = null);

/// <summary>
/// VerificationToken is set only on success and is meant for e-mail delivery.
/// </summary>
public sealed record CustomerRegistrationResult(bool Succeeded, string Message, string? VerificationToken);

public sealed record CustomerEmailVerificationRequest(string Token);

/// <summary>
/// One user row; IsActive and IsSuperAdmin are int flags, 1 meaning set.
/// </summary>
public sealed class UserAccount
{
    public long Id { get; set; }
    public string UserKey { get; set; } = string.Empty;
    public string UserName { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
    public string? Email { get; set; }
    public string PasswordHash { get; set; } = string.Empty;
    public int IsActive { get; set; }
    public int IsSuperAdmin { get; set; }
    public DateTime? LockoutEndUtc { get; set; }
}
