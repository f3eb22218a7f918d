// Stand-in for the tools library (ToolsHelper): the program's log. Instead of the library's own log
// service it appends time-stamped lines to a plain text file that Init opens in
// %LOCALAPPDATA%\PodTrans (or the temp folder when that cannot be created).
using System;
using System.IO;
using System.Text;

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

        private static readonly object _locker = new object();

        private static string _logFile;

        /// <summary>
        /// Opens the log file of this day.
        /// </summary>
        public static void Init()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PodTrans");
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception)
            {
                // LocalApplicationData is not writable (or not set): the temp folder takes the log.
                folder = Path.GetTempPath();
            }
            lock (_locker)
            {
                _logFile = Path.Combine(folder, string.Format("PodTrans_{0:yyyyMMdd}.log", DateTime.Now));
            }
        }

        /// <summary>
        /// Writes a debug line.
        /// </summary>
        public static void WriteDebug(string message)
        {
            Write(message, LogMessageType.Debug);
        }

        /// <summary>
        /// Writes an information line.
        /// </summary>
        public static void WriteInfo(string message)
        {
            Write(message, LogMessageType.Info);
        }

        /// <summary>
        /// Appends one line: time, kind, thread and message.
        /// </summary>
        public static void Write(string message, LogMessageType type)
        {
            if (_logFile == null)
            {
                Init();
            }
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] [{2}] {3}{4}", DateTime.Now, type, System.Threading.Thread.CurrentThread.ManagedThreadId, message, Environment.NewLine);
            byte[] bytes = Encoding.UTF8.GetBytes(line);
            lock (_locker)
            {
                // ReadWrite sharing lets a second copy of the program append while the first one
                // holds the file.
                using (FileStream stream = new FileStream(_logFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }
    }
}
