namespace Common_ProgressReport
{
    /// <summary>
    /// Shared by all reporters. A stop only happens where code polls CancelPending.
    /// </summary>
    public interface IProgressStopper
    {
        /// <summary>
        /// If the progress reporter is requesting to stop the process calling it...
        /// </summary>
        bool CancelPending { get; set; }
    }
}
