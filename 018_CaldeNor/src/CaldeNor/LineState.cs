namespace CaldeNor
{
/// <summary>
/// Info, the first member, is the default state of a new ProgressReportData.
/// </summary>
public enum LineState
{
        Info,
        Succeed,
        Warning,
        Error,
        // Names the data parts (002, 007) use for the same states.
        INFO = Info,
        NEUTRAL = Info,
        WARNING = Warning,
        ERROR = Error,
        ListItemFailed = Error
}
}
