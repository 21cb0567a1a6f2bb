/*
 * Token for an email recipient. Its value is the address and its description is the name, with
 * contact details and an optional SkiaSharp image attached. The TokenValue and TokenDescription
 * markers sit on the same properties that GetValue and GetDescription return.
 */
using Common_AppLayer.Attributes;

using SkiaSharp;

namespace Common_AppLayer.Tokens
{
    public class EmailAddressToken : IToken
    {
        public int Id { get; set; }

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
}
