/*
 * Gives the current local date and time as string properties. Each is marked with
 * MergeFieldAttribute in the CommonMergeFields category. MergeFieldTokenCollection reads these
 * properties by reflection, so each value comes from DateTime.Now at the moment it is read.
 * Separate readings can therefore straddle a change of minute or day. Names and patterns follow
 * the current culture.
 */
using Common_AppLayer.Tokens;

namespace Common_AppLayer
{
    public class CommonMergeFields
    {
        [MergeField("TodayDate", "CommonMergeFields", null, false, "")]
        public string TodayDate
        {
            get
            {
                // Uses the short date pattern of the current culture.
                return DateTime.Now.ToShortDateString();
            }
        }

        [MergeField("TodayDayStr", "CommonMergeFields", null, false, "")]
        public string TodayDayStr
        {
            // "ddd" gives the abbreviated day name, such as Mon.
            get { return DateTime.Now.ToString("ddd"); }
        }

        [MergeField("TodayFullDayStr", "CommonMergeFields", null, false, "")]
        public string TodayFullDayStr
        {
            // "dddd" gives the full day name, such as Monday.
            get { return DateTime.Now.ToString("dddd"); }
        }

        [MergeField("TodayDayInt", "CommonMergeFields", null, false, "")]
        public string TodayDayInt
        {
            // Two-digit day of the month with a leading zero, for example 05.
            get { return DateTime.Now.ToString("dd"); }
        }

        [MergeField("TodayMonthStr", "CommonMergeFields", null, false, "")]
        public string TodayMonthStr
        {
            // "MMM" gives the abbreviated month name, "MMMM" the full name and "MM" the two-digit
            // month number.
            get { return DateTime.Now.ToString("MMM"); }
        }

        [MergeField("TodayFullMonthStr", "CommonMergeFields", null, false, "")]
        public string TodayFullMonthStr
        {
            get { return DateTime.Now.ToString("MMMM"); }
        }

        [MergeField("TodayMonthInt", "CommonMergeFields", null, false, "")]
        public string TodayMonthInt
        {
            get { return DateTime.Now.ToString("MM"); }
        }

        [MergeField("TodayYear4", "CommonMergeFields", null, false, "")]
        public string TodayYear4
        {
            get { return DateTime.Now.ToString("yyyy"); }
        }

        [MergeField("TodayYear2", "CommonMergeFields", null, false, "")]
        public string TodayYear2
        {
            // "yy" keeps only the last two digits of the year.
            get { return DateTime.Now.ToString("yy"); }
        }

        [MergeField("TodayHour12", "CommonMergeFields", null, false, "")]
        public string TodayHour12
        {
            // "hh" is the 12-hour clock hour, 01 to 12, while "HH" below runs 00 to 23.
            get { return DateTime.Now.ToString("hh"); }
        }

        [MergeField("TodayHour24", "CommonMergeFields", null, false, "")]
        public string TodayHour24
        {
            get { return DateTime.Now.ToString("HH"); }
        }

        [MergeField("TodayMinutes", "CommonMergeFields", null, false, "")]
        public string TodayMinutes
        {
            // "mm" in lower case means minutes, not months.
            get { return DateTime.Now.ToString("mm"); }
        }

        [MergeField("TodaySeconds", "CommonMergeFields", null, false, "")]
        public string TodaySeconds
        {
            get { return DateTime.Now.ToString("ss"); }
        }

        [MergeField("TodayTime", "CommonMergeFields", null, false, "")]
        public string TodayTime
        {
            // "t" is the culture's short time pattern.
            get { return DateTime.Now.ToString("t"); }
        }

        [MergeField("TodayAmOrPm", "CommonMergeFields", null, false, "")]
        public string TodayAmOrPm
        {
            // "tt" is the AM/PM designator, which is empty in cultures that have none.
            get { return DateTime.Now.ToString("tt"); }
        }
    }
}
