/*
 * Token for a phone contact. Its value and its ToString form are an id string that combines Id,
 * Name and the raw number, and its description is the name.
 */
using Common_AppLayer.Attributes;

using Common_Extensions.CommonMethods;

using SkiaSharp;

namespace Common_AppLayer.Tokens
{
	public class PhoneNumberToken : IToken
	{
		public int Id { get; set; }

		public int ContactInfType { get; set; }

		[TokenValue]
		public string PhoneNumberAsId => $"{Id}_{Name}_{GetRawPhoneNumber(PhoneNumber)}";

		public string PhoneNumberRaw => GetRawPhoneNumber(PhoneNumber) ?? "";

		public string PhoneNumber { get; set; } = "";

		[TokenDescription]
		public string Name { get; set; } = "";

        public ShortContactInfoIntroduction FloyOutInfo { get; set; } = new ShortContactInfoIntroduction();

        public SKImage? PersonImage { get; set; }

        public override string ToString()
		{
			return PhoneNumberAsId.ToString();
		}

		/// <summary>
		/// The raw number is the helper's cleaned form with every "+" removed.
		/// </summary>
		public static string GetRawPhoneNumber(string pn) => PhoneNumberHelper.ClearPhoneNumber_PlusPossibleAtFront(pn).Replace("+", "");

		public object GetValue()
		{
			return PhoneNumberAsId;
		}

		public string GetDescription()
		{
			return Name;
		}
	}
}
