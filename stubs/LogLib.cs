// Stand-in for the recorder SDK's logger (LogLib), which can't be had here: it writes each line through Trace.
using System.Diagnostics;

namespace LogLib
{
    public enum DEBUG_DISPLAY
    {
        ALARM
    }

    public enum SUB_LOG_TYPE
    {
        ERROR,
        SUB_LOG_TYPE3
    }

    public static class LogManager
    {
        public static void OutputDebugString(DEBUG_DISPLAY display, SUB_LOG_TYPE type, string message)
        {
            OutputDebugString((int)display, type, message);
        }

        public static void OutputDebugString(int display, SUB_LOG_TYPE type, string message)
        {
            Trace.WriteLine(string.Format("[{0}][{1}] {2}", display, type, message));
        }
    }
}
