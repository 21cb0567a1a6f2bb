namespace RhoLogic.Dto
{
    public enum RoutineFinalResultEnum
    {
        completed,
        warning,
        error,
        cancelled,
        override_
    }

    public class ExtendedException
    {
        public string CustomMessage { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// Outcome of a long routine (such as a file import): how it ended, a final message and the
    /// exceptions met on the way.
    /// </summary>
    public class RoutineFinalResult
    {
        public string RoutineIdentity { get; set; }
        public RoutineFinalResultEnum RoutineFinalResultEnumId { get; set; }
        public string FinalMessage { get; set; }
        public List<ExtendedException> Exceptions { get; set; } = new List<ExtendedException>();

        public void AddException(Exception ex, string customMessage)
        {
            Exceptions.Add(new ExtendedException { CustomMessage = customMessage, Exception = ex });
        }
    }
}
