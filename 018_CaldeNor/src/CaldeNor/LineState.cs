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
        Error
}
}
