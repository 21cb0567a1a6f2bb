namespace CaldeNor
{
    /// <summary>
    /// Für Verwendung von ProzessLogs
    /// </summary>
    public interface IProgressReporter<T> : IProgressStopper
    {
        void ReportProgress(T data);
    }

    public interface IProgressStopper
    {
        /// <summary>
        /// The setter records a cancel request; whether it interrupts work depends on the
        /// implementation.
        /// </summary>
        bool CancelPending { get; set; }
    }

    /// <summary>
    /// Splits lines by audience and priority; every reported line defaults to User_p1.
    /// </summary>
    public enum LineType
    {
        Developer_p1,
        Developer_p2,
        Developer_p3,
        User_p1,
        User_p2,
        User_p3,
        // Names the data parts (002, 024) give the ordinary user progress line.
        NORMAL = User_p1,
        Percentage = User_p1,
        Progress = User_p1,
        Single = User_p1,
        Data = User_p1,
        Master = User_p1,
        Line4 = User_p1,
        CurrentAction = User_p1,
    }
}
