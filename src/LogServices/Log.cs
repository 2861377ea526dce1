using System.Diagnostics;

namespace LogServices
{
    public enum eloglevel
    {
        normal,
        warning,
        important,
        error
    }

    /// <summary>
    /// The program's log: each line goes to the trace listeners with its level.
    /// </summary>
    public static class Log
    {
        public static void LogThis(string message, eloglevel level)
        {
            Trace.WriteLine(message, level.ToString());
        }

        public static void AddTraceAction(string action)
        {
            Trace.WriteLine(action, "trace");
        }
    }
}
