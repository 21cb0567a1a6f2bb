/*
 * Adapts progress reporting to a BackgroundWorker by filtering on nesting level, clamping
 * percentages, scaling them and then calling the worker's ReportProgress. The string and error
 * overloads build a ProgressReportData and route it through the item overload. That overload
 * records the item in ReportedList and passes it to the worker as user state. The percentage-only
 * overload instead passes the level number as user state and records nothing. Setting
 * CancelPending to true also asks the worker to cancel, and LastPercent keeps the last clamped
 * percentage for items flagged IgnoreProgressChange.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace CaldeNor
{
    public class BackgroundWorkerProgressReporter : IProgressReporter
    {
        private bool cancelPending;
        internal int LastPercent = 0;

        /// <summary>
        /// May be null; reports are then still recorded in ReportedList, but nothing reaches a
        /// worker.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Zero or less turns level filtering off; otherwise deeper reports are dropped before
        /// being recorded.
        /// </summary>
        private int _maxLevel;

        public event ProcessLevelChangedHandler _ProgressLevelChanged;

        public bool CancelPending
        {
            get { return cancelPending; }
            set
            {
                cancelPending = value;
                // Setting the flag back to false does not withdraw a cancellation already
                // requested on the worker.
                if (value) _backgroundWorker?.CancelAsync(); //Lets user stop the process where thread is blocked, sets CancellationPending too
            }
        }


        private List<ProgressReportData> reportList = new List<ProgressReportData>();

        /// <summary>
        /// Can inspect everything that was reported in a progressebar invisible way.
        /// But attention, after it was assigned, the class was completed
        /// </summary>
        public IEnumerable<ProgressReportData> ReportedList => reportList;

        public int HundredPercentProgressValue { get; set; } = 100;


        public BackgroundWorkerProgressReporter(BackgroundWorker backgroundWorker, int maxLevel = 0)
        {
            _backgroundWorker = backgroundWorker;
            _maxLevel = maxLevel;
        }

        public void ReportProgress(int percentProgress, int level, ProgressReportData reportGridItem)
        {
            if (_maxLevel > 0 && level > _maxLevel) return; //stop at this level

            reportGridItem.Level = level;
            // Recorded even when no worker is attached.
            reportList.Add(reportGridItem);

            if (_backgroundWorker != null)
            {
                // Items flagged IgnoreProgressChange reuse the last percentage so a waiting
                // message leaves the bar where it was.
                if (reportGridItem.IgnoreProgressChange) percentProgress = LastPercent;
                else
                {
                    if (percentProgress > 100) percentProgress = 100;
                    if (percentProgress < 0) percentProgress = 0;
                }

                // BackgroundWorker.ReportProgress throws InvalidOperationException unless the
                // worker has WorkerReportsProgress set; the percentage is scaled, so with
                // HundredPercentProgressValue 200 and 30 percent the worker receives 60.
                _backgroundWorker?.ReportProgress(HundredPercentProgressValue * percentProgress / 100, reportGridItem);
                LastPercent = percentProgress;
            }
        }

        public void ReportProgress(int percentProgress, int level, LineType lineTypeId = LineType.User_p1)
        {
            if (_maxLevel > 0 && level > _maxLevel) return; //stop at this level

            if (_backgroundWorker != null)
            {
                if (percentProgress > 100) percentProgress = 100;
                if (percentProgress < 0) percentProgress = 0;

                // Here UserState is the boxed level integer, so a ProgressChanged handler may
                // receive either an int or a ProgressReportData depending on the overload used.
                _backgroundWorker?.ReportProgress(HundredPercentProgressValue * percentProgress / 100, level);
                LastPercent = percentProgress;
            }
        }

        public void ReportProgress(int percentProgress, int level, string reportStr, LineType lineTypeId = LineType.User_p1)
        {
            ReportProgress(
                percentProgress,
                level,
                new ProgressReportData(reportStr)
                {
                    LineTypeId = lineTypeId,
                    Level = level
                }
            );
        }

        public void ReportProgress(int percentProgress, int level, string reportStr, LineState lineState, LineType lineTypeId = LineType.User_p1)
        {
            ReportProgress(percentProgress, level, new ProgressReportData(reportStr, lineState) { LineTypeId = lineTypeId });
        }

        public void ChangeProgressLevel(string message)
        {
            // Handlers receive the worker as sender, which is null when none was given.
            _ProgressLevelChanged?.Invoke(_backgroundWorker, new ProcessLevelChangedArgs(message));
        }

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
