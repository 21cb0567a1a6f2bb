/*
 * Compact contact summary: name, email, phone and mobile numbers, three ReservedAgainst flags for
 * SMS, email and calls, and image bytes defaulting to empty.
 */
namespace EltaVik;


public class ShortContactInfoIntroduction
{
    public int Id { get; set; } = 0;
    public string Name { get; set; } = "";
    public string Email { get; set; } = "";
    public string Telephone { get; set; } = "";
    public string Mobile { get; set; } = "";
    public bool ReservedAgainstSMS { get; set; } = false;
    public bool ReservedAgainstEmail { get; set; } = false;
    public bool ReservedAgainstCalls { get; set; } = false;
    public byte[] _Image { get; set; } = [];
}
