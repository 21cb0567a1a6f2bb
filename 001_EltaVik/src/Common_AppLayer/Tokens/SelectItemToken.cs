/*
 * Token whose value is the integer Id and whose description is the Name, with optional contact
 * details that may be null.
 */
using EltaVik;
using EltaVik.Attributes;
using EltaVik.Tokens;

namespace Common_AppLayer.Tokens
{
    public class SelectItemToken : IToken
    {
        [TokenValue]
        public int Id { get; set; }

        [TokenDescription]
        public string Name { get; set; } = "";

        public ShortContactInfoIntroduction? FloyOutInfo { get; set; }

        public object GetValue()
        {
            return Id;
        }

        public string GetDescription()
        {
            return Name;
        }
    }
}
