namespace CaldeNor
{
    public enum ProgressState
    {
        Continuation,
        /// <summary>
        /// Stopped values separate a validation stop from an error stop.
        /// </summary>
        StoppedValidation,
        StoppedError,
        FinishedSuccessfull,

        ForDevelopers,
        /// <summary>
        /// Used for percent-only updates that carry no text.
        /// </summary>
        JustPercentage,
        // Names 002 uses for the same states.
        FINISHED = FinishedSuccessfull,
        ERROR = StoppedError,
    }
}
