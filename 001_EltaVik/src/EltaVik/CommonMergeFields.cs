/*
 * Exposes the current date and time as merge-field properties, each tagged with the
 * "CommonMergeFields" category so a merge-field collection can find it by reflection. Every getter
 * reads DateTime.UtcNow when called, so values are UTC, not local time, and two fields read
 * moments apart can straddle a minute or day boundary.
 */
using EltaVik.Tokens;


namespace EltaVik;
public class CommonMergeFields
{
    /// <summary>
    /// With no translation for its category, this field's placeholder in templates is
    /// &lt;&lt;CommonMergeFields_TodayDate&gt;&gt;.
    /// </summary>
    [MergeField("TodayDate", "CommonMergeFields")]
    public string TodayDate
    {
        get
        {
            return DateTime.UtcNow.ToShortDateString();
        }
    }

    [MergeField("TodayDayStr", "CommonMergeFields")]
    public string TodayDayStr
    {
        get
        {
            return DateTime.UtcNow.ToString("ddd");
        }
    }

    [MergeField("TodayFullDayStr", "CommonMergeFields")]
    public string TodayFullDayStr
    {
        get
        {
            return DateTime.UtcNow.ToString("dddd");
        }
    }

    [MergeField("TodayDayInt", "CommonMergeFields")]
    public string TodayDayInt
    {
        get
        {
            return DateTime.UtcNow.ToString("dd");
        }
    }

    [MergeField("TodayMonthStr", "CommonMergeFields")]
    public string TodayMonthStr
    {
        get
        {
            return DateTime.UtcNow.ToString("MMM");
        }
    }

    [MergeField("TodayFullMonthStr", "CommonMergeFields")]
    public string TodayFullMonthStr
    {
        get
        {
            return DateTime.UtcNow.ToString("MMMM");
        }
    }

    [MergeField("TodayMonthInt", "CommonMergeFields")]
    public string TodayMonthInt
    {
        get
        {
            return DateTime.UtcNow.ToString("MM");
        }
    }

    [MergeField("TodayYear4", "CommonMergeFields")]
    public string TodayYear4
    {
        get
        {
            return DateTime.UtcNow.ToString("yyyy");
        }
    }

    [MergeField("TodayYear2", "CommonMergeFields")]
    public string TodayYear2
    {
        get
        {
            return DateTime.UtcNow.ToString("yy");
        }
    }

    /// <summary>
    /// "hh" is the 12-hour clock: at 14:05 UTC TodayHour12 gives "02" while TodayHour24 gives "14".
    /// </summary>
    [MergeField("TodayHour12", "CommonMergeFields")]
    public string TodayHour12
    {
        get
        {
            return DateTime.UtcNow.ToString("hh");
        }
    }

    [MergeField("TodayHour24", "CommonMergeFields")]
    public string TodayHour24
    {
        get
        {
            return DateTime.UtcNow.ToString("HH");
        }
    }

    [MergeField("TodayMinutes", "CommonMergeFields")]
    public string TodayMinutes
    {
        get
        {
            return DateTime.UtcNow.ToString("mm");
        }
    }

    [MergeField("TodaySeconds", "CommonMergeFields")]
    public string TodaySeconds
    {
        get
        {
            return DateTime.UtcNow.ToString("ss");
        }
    }

    [MergeField("TodayTime", "CommonMergeFields")]
    public string TodayTime
    {
        // The "t" short time pattern and the date patterns follow the current culture, so the same
        // instant can render differently on different machines.
        get
        {
            return DateTime.UtcNow.ToString("t");
        }
    }

    /// <summary>
    /// The "tt" AM/PM designator comes from the current culture and is an empty string in cultures
    /// that define none.
    /// </summary>
    [MergeField("TodayAmOrPm", "CommonMergeFields")]
    public string TodayAmOrPm
    {
        get
        {
            return DateTime.UtcNow.ToString("tt");
        }
    }
}
