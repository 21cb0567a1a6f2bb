/*
 * Header data for an email follow-up: sender and recipient names and addresses plus a send date,
 * with a date display string that JSON serialization skips.
 */
using Common_WinGUI.Properties;
using Newtonsoft.Json;

namespace Common_WinGUI;

public class EmailHeaderStruct : IFollowUpHeader
{
    public string FromName { get; set; } = "";
    public string FromEmailAddress { get; set; } = "";
    public string ToEmailAddress { get; set; } = "";
    public string ToFullName { get; set; } = "";
    public DateTime SendDate { get; set; }

    [JsonIgnore] public string SendDateStr
    {
        get => SendDate.ToString(Resources.MyLongDateFormat);

        // The setter is empty, so assignments are ignored and the text always comes from SendDate
        // formatted with the resource date pattern.
        set
        {
        }
    }
}
