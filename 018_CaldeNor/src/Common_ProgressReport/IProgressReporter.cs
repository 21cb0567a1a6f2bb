using System;
using System.Collections.Generic;

namespace Common_ProgressReport
{
    public delegate void ProcessLevelChangedHandler(object sender, ProcessLevelChangedArgs e);

    /// <summary>
    /// Both reporters drop lines above their max level before storing or forwarding them.
    /// </summary>
    public interface IProgressReporter : IProgressStopper
    {
        event ProcessLevelChangedHandler? _ProgressLevelChanged;

 
        /// <summary>
        /// Changes the current paragraph.
        /// e.g. for parsing:
        /// Messagebox: Progress of current parsing object; 
        /// Status line: Progress of all objects...
        /// </summary>
         void ChangeProgressLevel(string message);

        /// <summary>
        /// A list of all reported items
        /// </summary>
        IEnumerable<ProgressReportData> ReportedList { get; }

        /// <summary>
        /// Scale for outgoing percentages, applied as value * percent / 100 where used; 50 and 80
        /// give 40.
        /// </summary>
        int HundredPercentProgressValue { get; set; }

        void ReportProgress(int percentProgress, int level, ProgressReportData reportGridItem);
        /// <summary>
        /// Sends a percentage only, and nothing is added to ReportedList.
        /// </summary>
        void ReportProgress(int percentProgress, int level, LineType lineTypeId = LineType.User_p1);
        void ReportProgress(int percentProgress, int level, string reportStr, LineType lineTypeId = LineType.User_p1);
        void ReportProgress(int percentProgress, int level, string reportStr, LineState lineState, LineType lineTypeId = LineType.User_p1);

        void ReportError(int percentProgress, int level, Exception ex, string additionalMessage = "",
            LineState lineState = LineState.Error, LineType lineType = LineType.User_p1);
    }
}
