// Stand-in for the tools library (ToolsHelper): the program's log file.
using System;

namespace ToolsHelper.SysLog
{
    /// <summary>
    /// Writes the log.
    /// </summary>
    public static class LogMessager
    {
        /// <summary>
        /// The kind of a log line.
        /// </summary>
        public enum LogMessageType
        {
            Error,
            Info,
            Debug
        }

        public static void Init()
        {
            throw new NotImplementedException();
        }

        public static void WriteDebug(string message)
        {
            throw new NotImplementedException();
        }

        public static void WriteInfo(string message)
        {
            throw new NotImplementedException();
        }

        public static void Write(string message, LogMessageType type)
        {
            throw new NotImplementedException();
        }
    }
}
