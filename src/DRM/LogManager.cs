/*
 * Appends timestamped, level-tagged lines to one log file in the temp folder; both public writers
 * go through Write, which serialises callers on a shared lock and drops a line when appending
 * throws an IOException.
 */
using System;
using System.IO;

namespace DRM.MessagePro
{
    /// <summary>
    /// Appends the program's error and debug lines to a log file in the temp folder.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// One lock for all callers, so lines written from different threads within this process do
        /// not interleave.
        /// </summary>
        private static readonly object _lock = new object();

        public static string LogFile
        {
            get { return Path.Combine(Path.GetTempPath(), "VideoConVerterApp.log"); }
        }

        public static void WriteLineError(string message)
        {
            Write("ERROR", message);
        }

        public static void WriteLineDebug(string message)
        {
            Write("DEBUG", message);
        }

        private static void Write(string level, string message)
        {
            lock (_lock)
            {
                try
                {
                    // The file is reopened, and created if absent, on every call; each line holds
                    // the local time, the bracketed level, then the message.
                    File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + message + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
