/*
 * Token for an email recipient: its value is the address and its description the display name,
 * with contact details and an optional person image alongside.
 */
using EltaVik.Attributes;
using SkiaSharp;

namespace EltaVik.Tokens;

public class EmailAddressToken : IToken
{
    public int Id { get; set; } = 0;
    public int ContactInfType { get; set; }

    [TokenValue]
    public string EmailAddress { get; set; } = "";

    [TokenDescription]
    public string Name { get; set; } = "";

    public ShortContactInfoIntroduction FloyOutInfo { get; set; } = new ShortContactInfoIntroduction();

    public SKImage? PersonImage { get; set; }


    public object GetValue()
    {
        return EmailAddress;
    }

    public string GetDescription()
    {
        return Name;
    }
}
