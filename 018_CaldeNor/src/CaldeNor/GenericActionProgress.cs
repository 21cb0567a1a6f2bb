using System;

namespace CaldeNor
{
    /// <summary>
    /// Wird verwendet, wenn mit anderen Dingen verwendet wird als ProcessReportGridItem
    /// </summary>
    public class GenericActionProgress<T> : IProgressReporter<T>
    {
        /// <summary>
        /// Wraps IProgress&lt;T&gt;.Report, so the callback runs however that IProgress instance
        /// dispatches it.
        /// </summary>
        private Action<T> _action;

        public GenericActionProgress(IProgress<T> progress)
        {
            _action = progress.Report;
        }


        public void ReportProgress(T data)
        {
            _action?.Invoke(data);
        }

        /// <summary>
        /// A plain flag here; setting it does not stop anything on its own.
        /// </summary>
        public bool CancelPending { get; set; }
    }
}
