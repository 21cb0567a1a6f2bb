using System;
using System.Runtime.CompilerServices;

namespace Common_ProgressReport
{
    /// <summary>
    /// Passes data straight through. CancelPending is only stored and has no effect on reporting.
    /// </summary>
    public class GenericActionProgress<T> : IProgressReporter<T>
    {
        /// <summary>
        /// Necessary Iprogress instance, to report progress accordingly
        /// </summary>
        private Action<T> _action;

        public GenericActionProgress(IProgress<T> progress)
        { 
            // A null progress fails here, at construction.
            _action = new Action<T>(progress.Report);
        }

        public void ReportProgress(T data)
        {
            _action?.Invoke(data);
        }

        /// <summary>
        /// is true, when the function which reports about is wants to stop.
        /// </summary>
        public bool CancelPending { get; set; }
    }
}
