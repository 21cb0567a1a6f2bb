/*
 * Holds one progress line: its text, extra detail, state, nesting level, line type, an optional
 * payload and the percentage a reporter stamped on it. Every constructor sets CreationDate to the
 * current UTC time. The shorter constructors leave FurtherProgressState at Continuation and
 * IgnoreProgressChange false through the defaults. Reporters overwrite Level and Percentage as the
 * item passes through them.
 */
using System;

namespace CaldeNor
{
    public class ProgressReportData
    {
        /// <summary>
        /// Passing null texts stores null and overrides the empty-string defaults.
        /// </summary>
        public ProgressReportData(string logTxt, string additionalTxt, LineState state, ProgressState progressState = ProgressState.Continuation, bool ignoreProgressChange = false, object obj = null)
        {
            CreationDate = DateTime.UtcNow;
            LogTxt = logTxt;
            AdditionalTxt = additionalTxt;
            State = state;
            FurtherProgressState = progressState;
            IgnoreProgressChange = ignoreProgressChange;
            Obj = obj;
        }

        public ProgressReportData(string logTxt, string additionalTxt)
        {
            CreationDate = DateTime.UtcNow;
            LogTxt = logTxt;
            AdditionalTxt = additionalTxt;
            State = LineState.Info;
        }

        public ProgressReportData(string logTxt)
        {
            CreationDate = DateTime.UtcNow;
            LogTxt = logTxt;
            AdditionalTxt = "";
            State = LineState.Info;
        }

        public ProgressReportData(string logTxt, LineState lineState)
        {
            CreationDate = DateTime.UtcNow;
            LogTxt = logTxt;
            AdditionalTxt = "";
            State = lineState;
        }

        /// <summary>
        /// Leaves both texts empty and State at Info, the enum's first value.
        /// </summary>
        public ProgressReportData()
        {
            CreationDate = DateTime.UtcNow;
        }

        public DateTime CreationDate { get; set; }

        public LineType LineTypeId { get; set; } = LineType.User_p1;

        /// <summary>
        /// Defaults to 1, but the reporters overwrite it with the level passed to ReportProgress.
        /// </summary>
        public int Level { get; set; } = 1;

        public string LogTxt { get; set; } = "";
        public string AdditionalTxt { get; set; } = "";
        public LineState State { get; set; }
        public ProgressState FurtherProgressState { get; set; }

        /// <summary>
        /// An arbitrary payload, set only through the full constructor or directly.
        /// </summary>
        public object Obj { get; set; }

        /// <summary>
        /// Good for waiting in Background worker so that percentage of task remains
        /// </summary>
        public bool IgnoreProgressChange { get; set; }

        /// <summary>
        /// Just to store value at reporting
        /// </summary>
        public int Percentage { get; set; }
    }
}
