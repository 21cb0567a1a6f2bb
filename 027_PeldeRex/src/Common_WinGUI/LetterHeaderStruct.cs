/*
 * Header data for a postal letter follow-up: recipient address, name and send date, with a date
 * string that JSON serialization skips.
 */
using Common_WinGUI.Properties;
using Newtonsoft.Json;

namespace Common_WinGUI;

public class LetterHeaderStruct : IFollowUpHeader
{
    public string ToAddress { get; set; } = "";
    public string ToFullName { get; set; } = "";
    public DateTime SendDate { get; set; }

    [JsonIgnore]
    public string SendDateStr
    {
        get => SendDate.ToString(Resources.MyLongDateFormat);

        // Assignments are ignored; the text always comes from SendDate.
        set
        {
        }
    }
}
