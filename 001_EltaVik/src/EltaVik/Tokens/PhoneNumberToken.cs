/*
 * Token for a phone contact whose value is a composite id built from the record id, the name and
 * the number without "+", and whose description is the name.
 */
using EltaVik.Attributes;
using static ZalraVia.CommonMethods;
using SkiaSharp;

namespace EltaVik.Tokens;


public class PhoneNumberToken : IToken
{
    public int Id { get; set; } = 0;
    public int ContactInfType { get; set; }

    [TokenValue]
    public string PhoneNumberAsId
    {
        get
        {
            // If the helper turns PhoneNumber into "+4712345", the "+" is stripped, and Id 5 with
            // Name "Sales" gives "5_Sales_4712345".
            return Id + "_" + Name + "_" + GetRawPhoneNumber(PhoneNumber);
        }
    }
    public string PhoneNumberRaw
    {
        get
        {
            return GetRawPhoneNumber(PhoneNumber) ?? "";
        }
    }

    public string PhoneNumber { get; set; } = "";

    [TokenDescription]
    public string Name { get; set; } = "";
    public ShortContactInfoIntroduction FloyOutInfo { get; set; } = new ShortContactInfoIntroduction();

    public SKImage? PersonImage { get; set; }

    override public string ToString()
    {
        return PhoneNumberAsId.ToString();
    }

    public static string GetRawPhoneNumber(string? pn)
    {
        // Every "+" the helper keeps is removed.
        return PhoneNumberHelper.ClearPhoneNumber_PlusPossibleAtFront(pn).Replace("+", "");
    }


    public object GetValue()
    {
        return PhoneNumberAsId;
    }

    public string GetDescription()
    {
        return Name;
    }
}
