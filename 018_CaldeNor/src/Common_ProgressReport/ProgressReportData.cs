/*
 * Defines the data that flows through the progress reporters: the argument carrying a message when
 * the progress level changes, the report item with its texts, level, scaled percentage, state and
 * creation time, and the enums that classify each line. Every ProgressReportData constructor
 * stamps CreationDate with local time; only the full constructor sets FurtherProgressState,
 * IgnoreProgressChange and Obj.
 */
using System;

namespace Common_ProgressReport
{
    public class ProcessLevelChangedArgs : EventArgs
    {
        public ProcessLevelChangedArgs(string message)
        {
          
            Message = message;
        }



        /// <summary>
        /// Some additional message...
        /// </summary>
        public string Message { get; set; }
    }

    public class ProgressReportData
    {
        public LineType LineTypeId { get; set; } = LineType.User_p1;

        public string LogTxt { get; set; } = "";
        public string AdditionalTxt { get; set; } = "";
        /// <summary>
        /// Defaults to 1; the reporters' ReportProgress overload taking an item overwrites it with
        /// its level argument.
        /// </summary>
        public int Level { get; set; } = 1;
        /// <summary>
        /// Holds the scaled value ActionProgress writes: HundredPercentProgressValue 50 and
        /// progress 80 give 50 * 80 / 100 = 40.
        /// </summary>
        public int Percentage { get; set; } = 0;

        public ProgressReportData(string logTxt, string additionalTxt, LineState state, ProgressState progressState = ProgressState.Continuation, bool ignoreProgressChange = false, object obj = null)
        {
            CreationDate = DateTime.Now;
            LogTxt = logTxt;
            AdditionalTxt = additionalTxt;
            State = state;
            FurtherProgressState = progressState;
            IgnoreProgressChange = ignoreProgressChange;
            Obj = obj;
        }

        public ProgressReportData(string logTxt, string additionalTxt)
        {
            CreationDate = DateTime.Now;
            LogTxt = logTxt;
            AdditionalTxt = additionalTxt;
            State = LineState.Info;
        }

        public ProgressReportData(string logTxt)
        {
            CreationDate = DateTime.Now;
            LogTxt = logTxt;
            AdditionalTxt = "";
            State = LineState.Info;
        }

        public ProgressReportData(string logTxt, LineState lineState)
        {
            CreationDate = DateTime.Now;
            LogTxt = logTxt;
            AdditionalTxt = "";
            State = lineState;
        }

        /// <summary>
        /// Leaves both texts empty and State at Info, the first member; ReportError fills the rest
        /// with an initializer.
        /// </summary>
        public ProgressReportData()
        {
            CreationDate = DateTime.Now;
        }
        /// <summary>
        /// The time of which the log item was created
        /// </summary>
        public DateTime CreationDate { get; set; }

        public LineState State { get; set; }
        public ProgressState FurtherProgressState { get; set; }

        /// <summary>
        /// Optional object, which can contain further details...
        /// </summary>
        public object Obj { get; set; }

        /// <summary>
        /// When true, the reporters send their LastPercent instead of the given percentage, so the
        /// bar does not move.
        /// </summary>
        public bool IgnoreProgressChange { get; set; }
    }

    public enum LineType
    {
        Developer_p1,
        Developer_p2,
        Developer_p3,
        User_p1,
        User_p2,
        User_p3
    }

    public enum ProgressState
    {
        Continuation,
        StoppedValidation,
        StoppedError,
        FinishedSuccessfull,
        ForDevelopers,
        JustPercentage,
    }

    public enum LineState
    {
        Info,
        Succeed,
        Warning,
        Error
    }
}
