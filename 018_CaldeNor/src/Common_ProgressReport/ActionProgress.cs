using System;
using System.Collections.Generic;

namespace Common_ProgressReport
{
    /// <summary>
    /// Hands each line to an IProgress callback and keeps all item lines in ReportedList.
    /// </summary>
    public class ActionProgress : IProgressReporter
    {
        public event ProcessLevelChangedHandler? _ProgressLevelChanged;

        internal int LastPercent = 0;

        /// <summary>
        /// Is set to 100% by default. May be changed, to serve a different value around 100%.
        /// e.g. if a function reports a progress. Another function only reports to 80%,
        /// and the main function knows, that there are two functions sharing the task,
        /// then this number should be set to 50, (for example in the main function).
        /// Other value than 100 should be used with cation;
        /// paramaterless call of ReportProgress cannot set this value.
        /// </summary>
        public int HundredPercentProgressValue { get; set; } = 100;

        /// <summary>
        /// Necessary Iprogress instance, to report progress accordingly
        /// </summary>
        private Action<ProgressReportData>? _action;

        /// <summary>
        ///  is true, when the function  which reports about is wants to stop.
        /// </summary>
        private bool cancelPending = false;
        public bool CancelPending
        {
            get
            {
                return cancelPending;
            }
            // Only stores the flag. The reporting code must poll it to stop.
            set
            {
                cancelPending = value;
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
        /// Max level. If reports exceed this level, they are not prompted.
        /// If not set (0), then unlimited levels are allowed.
        /// 1...highest level.
        /// </summary>
        private int _maxLevel = 0;
        /// <param name="maxLevel">Max level. If reports exceed this level, they are not prompted.
        /// If not set (0), then unlimited levels are allowed.
        /// 1...highest level.
        /// </param>
        public ActionProgress(IProgress<ProgressReportData> progress, int maxLevel = 0)
        {
            _action = new Action<ProgressReportData>(progress.Report);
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

            if (_action != null)
            {
                // Repeats the previous percentage, which may be the clamped value left by the
                // percentage-only overload.
                if (reportGridItem.IgnoreProgressChange)
                    percentProgress = LastPercent;
                else
                {
                    if (percentProgress > 100)
                        percentProgress = 100;

                    if (percentProgress < 0)
                        percentProgress = 0;
                }

                // The same object stored in ReportedList is sent, so changes on either side are
                // shared.
                reportGridItem.Percentage = HundredPercentProgressValue * percentProgress / 100;
                _action.Invoke(reportGridItem);

                LastPercent = percentProgress;
            }
        }

        public void ReportProgress(int percentProgress, int level, LineType lineTypeId = LineType.User_p1)
        {
            if (_maxLevel > 0)
                if (level > _maxLevel)
                    return;

            if (_action != null)
            {
                // Clamped to 100 and then scaled: a scale of 50 and 80 percent are reported as
                // 50 * 80 / 100 = 40.
                if (percentProgress > 100)
                    percentProgress = 100;

                if (percentProgress < 0)
                    percentProgress = 0;

                // JustPercentage with null texts marks a line that carries only a percentage. It
                // is not added to ReportedList.
                _action.Invoke(new ProgressReportData(null, null, LineState.Info, ProgressState.JustPercentage) { Percentage = HundredPercentProgressValue * percentProgress / 100, Level = level });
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
            // The sender is the callback delegate, not this reporter.
            _ProgressLevelChanged?.Invoke(_action, new ProcessLevelChangedArgs(message));
        }

        public void ReportError(int percentProgress, int level, Exception ex, string additionalMessage = "",
            LineState lineState = LineState.Error, LineType lineType = LineType.User_p1)
        {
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
