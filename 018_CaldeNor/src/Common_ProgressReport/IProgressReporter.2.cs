/*
 * Generic reporter contract: sends any data T, with a cancel flag.
 */
using System.Runtime.CompilerServices;

namespace Common_ProgressReport
{
    public interface IProgressReporter<T> : IProgressStopper
    {
        void ReportProgress(T data);
    }
}
