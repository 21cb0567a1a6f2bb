using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common_ProgressReport
{
    /// <summary>
    /// Forwards lines to a BackgroundWorker. Lines are still collected when no worker is given.
    /// </summary>
    public class BackgroundWorkerProgressReporter : IProgressReporter
    {
        public event ProcessLevelChangedHandler? _ProgressLevelChanged;

        internal int LastPercent = 0;

        /// <summary>
        ///  is true, when the backgroundworker is requested to stop.
        /// </summary>
       private bool cancelPending = false;
        public bool CancelPending
        {
            get
            {
                return cancelPending;
            }
            // Setting true also calls CancelAsync, which throws if the worker does not support
            // cancellation. The flag is already set by then. Setting false does not undo a sent
            // request.
            set
            {
                cancelPending = value;

                if (value)
                    _backgroundWorker?.CancelAsync();
            }
        }

        private List<ProgressReportData> reportList = new List<ProgressReportData>();

        /// <summary>
        /// A list of all reported items.
        /// </summary>
        public IEnumerable<ProgressReportData> ReportedList
        {
            // Returns the live list, so enumerating it while reports arrive throws.
            get
            {
                return reportList;
            }
        }

        /// <summary>
        /// Is set to 100% by default. May be changed, to serve a different value around 100%.
        /// e.g. if a function reports a progress. Another function only reports to 80%,
        /// and the main function knows, that there are two functions sharing the task,
        /// then this number should be set to 50, (for example in the main function).
        /// paramaterless call of ReportProgress cannot set this value.
        /// </summary>
        public int HundredPercentProgressValue { get; set; } = 100;

        /// <summary>
        /// Necessary Backgroundworker, to report progress accordingly
        /// </summary>
        private BackgroundWorker? _backgroundWorker;

        /// <summary>
        /// Max level. If reports exceed this level, they are not prompted.
        /// If not set (0), then unlimited levels are allowed.
        /// 1...highest level.
        /// </summary>
        private int _maxLevel = 0;
        /// <param name="maxLevel">Max level. If reports exceed this level, they are not prompted.
        /// If not set (0), then unlimited levels are allowed.
        /// 1...highest level.</param>
        public BackgroundWorkerProgressReporter(BackgroundWorker? backgroundWorker, int maxLevel = 0)
        {
            _backgroundWorker = backgroundWorker;
            _maxLevel = maxLevel;
        }

        //if user task is running or stopped to return the according message to the user after completed task
        public void ReportProgress(int percentProgress, int level, ProgressReportData reportGridItem)
        {
            // A maxLevel of zero or below disables filtering. Dropped lines never reach
            // ReportedList.
            if (_maxLevel > 0)
                if (level > _maxLevel)
                    return;

            reportGridItem.Level = level;
            reportList.Add(reportGridItem);

            if (_backgroundWorker != null)
            {
                // LastPercent holds the unscaled value, so the repeat is scaled again: last 80
                // with a scale of 50 reports 40.
                if (reportGridItem.IgnoreProgressChange)
                    percentProgress = LastPercent;
                else
                {
                    if (percentProgress > 100)
                        percentProgress = 100;

                    if (percentProgress < 0)
                        percentProgress = 0;
                }

                // Integer math truncates: a scale of 50 and 33 percent give 1650 / 100 = 16.
                // BackgroundWorker.ReportProgress throws unless WorkerReportsProgress is true.
                _backgroundWorker?.ReportProgress(HundredPercentProgressValue * percentProgress / 100, reportGridItem);
                LastPercent = percentProgress;
            }
        }

        public void ReportProgress(int percentProgress, int level, LineType lineTypeId = LineType.User_p1)
        {
            if (_maxLevel > 0)
                if (level > _maxLevel)
                    return;

            // Adds nothing to ReportedList and passes the level as user state instead of a
            // ProgressReportData.
            if (_backgroundWorker != null)
            {
                if (percentProgress > 100)
                    percentProgress = 100;

                if (percentProgress < 0)
                    percentProgress = 0;

                _backgroundWorker?.ReportProgress(HundredPercentProgressValue * percentProgress / 100, level);
                LastPercent = percentProgress;
            }
        }

        public void ReportProgress(int percentProgress, int level, string reportStr, LineType lineTypeId = LineType.User_p1)
        {
            ReportProgress(percentProgress, level, new ProgressReportData(reportStr) { LineTypeId = lineTypeId, Level = level });
        }

        public void ReportProgress(int percentProgress, int level, string reportStr, LineState lineState, LineType lineTypeId = LineType.User_p1)
        {
            ReportProgress(percentProgress, level, new ProgressReportData(reportStr, lineState) { LineTypeId = lineTypeId });
        }

        public void ChangeProgressLevel(string message)
        {
            // The sender is the worker, which is null when none was given.
            _ProgressLevelChanged?.Invoke(_backgroundWorker, new ProcessLevelChangedArgs(message));
        }

        public void ReportError(int percentProgress, int level, Exception ex, string additionalMessage = "",
            LineState lineState = LineState.Error, LineType lineType = LineType.User_p1)
        {
            // A null ex throws here. The stack trace is empty for an exception that was never
            // thrown.
            ReportProgress(percentProgress, level, new ProgressReportData()
            {
                LogTxt = additionalMessage,
                AdditionalTxt = ex.Message + Environment.NewLine + ex.StackTrace,
                Level = level,
                State = lineState,
                LineTypeId = lineType,
            });
        }
    }
}
