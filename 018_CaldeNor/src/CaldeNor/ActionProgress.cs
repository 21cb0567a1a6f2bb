/*
 * Forwards progress reports to an IProgress<ProgressReportData> callback, drops reports deeper
 * than a maximum level, and clamps percentages before scaling them. The overload taking a
 * ProgressReportData is the core path. The string and error overloads build an item and route
 * through it, so their reports land in ReportedList before the callback runs. The percentage-only
 * overload skips the list and sends a fresh JustPercentage item. LastPercent carries the last
 * clamped percentage between calls, so items flagged IgnoreProgressChange can reuse it.
 */
using System;
using System.Collections.Generic;

namespace CaldeNor
{
    public class ActionProgress : IProgressReporter
    {
        private bool cancelPending;
        /// <summary>
        /// Holds the last clamped percentage, 0 to 100, before scaling; it starts at 0 and is
        /// updated here only after the callback has been invoked.
        /// </summary>
        internal int LastPercent = 0;


        /// <summary>
        /// Zero or less turns level filtering off; otherwise reports with a higher level are
        /// dropped entirely, neither recorded nor forwarded.
        /// </summary>
        private int _maxLevel;
        private Action<ProgressReportData> _action;

        public event ProcessLevelChangedHandler _ProgressLevelChanged;

        public bool CancelPending
        {
            get { return cancelPending; }
            set
            {
                cancelPending = value;
            }
        }


        private List<ProgressReportData> reportList = new List<ProgressReportData>();

        /// <summary>
        /// Can inspect everything that was reported in a progressebar invisible way.
        /// But attention, after it was assigned, the class was completed
        /// </summary>
        public IEnumerable<ProgressReportData> ReportedList => reportList;

        public int HundredPercentProgressValue { get; set; } = 100;


        public ActionProgress(IProgress<ProgressReportData> progress, int maxLevel = 0)
        {
            _action = progress.Report;
            _maxLevel = maxLevel;
        }

        public void ReportProgress(int percentProgress, int level, ProgressReportData reportGridItem)
        {
            if (_maxLevel > 0 && level > _maxLevel) return; //stop at this level

            reportGridItem.Level = level;
            // The item is recorded before the callback check, so ReportedList keeps it whether or
            // not a callback exists.
            reportList.Add(reportGridItem);

            if (_action != null)
            {
                // A status-only item keeps the previous percentage so the bar does not move; that
                // value is already clamped, so it skips the range check.
                if (reportGridItem.IgnoreProgressChange) percentProgress = LastPercent;
                else
                {
                    if (percentProgress > 100) percentProgress = 100;
                    if (percentProgress < 0) percentProgress = 0;
                }

                // Scales to HundredPercentProgressValue with integer division: with 1000 and 45
                // percent this gives 1000*45/100 = 450, while with 3 and 50 percent it gives
                // 150/100 = 1.
                reportGridItem.Percentage = HundredPercentProgressValue * percentProgress / 100;
                _action.Invoke(reportGridItem);
                // Stores the unscaled percentage, not the scaled value sent to the callback.
                LastPercent = percentProgress;
            }
        }


        public void ReportProgress(int percentProgress, int level, LineType lineTypeId = LineType.User_p1)
        {
            if (_maxLevel > 0 && level > _maxLevel) return; //stop at this level

            if (_action != null)
            {
                if (percentProgress > 100) percentProgress = 100;
                if (percentProgress < 0) percentProgress = 0;

                // This item is not added to ReportedList, so percentage-only updates leave no
                // record.
                _action.Invoke(new ProgressReportData(null, null, LineState.Info, ProgressState.JustPercentage)
                {
                    Percentage = HundredPercentProgressValue * percentProgress / 100,
                    Level = level
                });
                LastPercent = percentProgress;
            }
        }

        public void ReportProgress(int percentProgress, int level, string reportStr, LineType lineTypeId = LineType.User_p1)
        {
            ReportProgress(percentProgress, level, new ProgressReportData(reportStr)
            {
                LineTypeId = lineTypeId,
                Level = level
            });
        }

        public void ReportProgress(int percentProgress, int level, string reportStr, LineState lineState, LineType lineTypeId = LineType.User_p1)
        {
            // Level is not preset here because the core overload assigns it anyway.
            ReportProgress(percentProgress, level, new ProgressReportData(reportStr, lineState) { LineTypeId = lineTypeId });
        }

        public void ChangeProgressLevel(string message)
        {
            // The sender passed to handlers is the callback delegate, not this reporter.
            _ProgressLevelChanged?.Invoke(_action, new ProcessLevelChangedArgs(message));
        }

        /// <summary>
        /// The caller's message goes into LogTxt, and the exception message and stack trace, joined
        /// by a newline, go into AdditionalTxt.
        /// </summary>
        public void ReportError(int percentProgress, int level, System.Exception ex, string additionalMessage = "", LineState lineState = LineState.Error, LineType lineType = LineType.User_p1)
        {
            ReportProgress(
                percentProgress,
                level,
                new ProgressReportData()
                {
                    LogTxt = additionalMessage,
                    AdditionalTxt = ex.Message + System.Environment.NewLine + ex.StackTrace,
                    Level = level,
                    State = lineState,
                    LineTypeId = lineType
                }
            );
        }
    }
}
