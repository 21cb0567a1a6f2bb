using System;
using System.Collections.Generic;

namespace CaldeNor
{
    /// <summary>
    /// Shared contract for the worker and IProgress reporters; cancel state comes from
    /// IProgressStopper.
    /// </summary>
    public interface IProgressReporter : IProgressStopper
    {
        event ProcessLevelChangedHandler _ProgressLevelChanged;

        void ChangeProgressLevel(string message);

        /// <summary>
        /// Get the reported stuff, if the ProgressBar was for instance disabled, but you still wanna see what has been reported
        /// </summary>
        IEnumerable<ProgressReportData> ReportedList { get; }

        /// <summary>
        /// Target range the percentages are scaled to; 100 keeps them unchanged.
        /// </summary>
        int HundredPercentProgressValue { get; set; }

        /// <summary>
        /// The level argument overwrites reportGridItem.Level, and items above a positive max level
        /// are dropped.
        /// </summary>
        void ReportProgress(int percentProgress, int level, ProgressReportData reportGridItem);
        void ReportProgress(int percentProgress, int level, LineType lineTypeId = LineType.User_p1);
        void ReportProgress(int percentProgress, int level, string reportStr, LineType lineTypeId = LineType.User_p1);
        void ReportProgress(int percentProgress, int level, string reportStr, LineState lineState, LineType lineTypeId = LineType.User_p1);

        void ReportError(int percentProgress, int level, Exception ex, string additionalMessage = "", LineState lineState = LineState.Error, LineType lineType = LineType.User_p1);
    }
}
