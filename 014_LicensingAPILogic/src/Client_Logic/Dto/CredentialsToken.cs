namespace LicensingAPI_Logic.Client_Logic.Dto;

/// <summary>
/// What a password check needs for one username: the client, its stored password and salt.
/// </summary>
public class CredentialsToken
{
    public int ClientId { get; set; }
    public string Password { get; set; } = "";
    public string Salt { get; set; } = "";
}
