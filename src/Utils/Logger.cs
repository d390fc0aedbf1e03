using System;
using System.IO;

namespace ElteVo.Utils
{
    /// <summary>
    /// Appends messages to flexflow.log in the program's base directory.
    /// </summary>
    public static class Logger
    {
        private static string logFileName = AppDomain.CurrentDomain.BaseDirectory + "flexflow.log";

        /// <summary>
        /// Writes the message as one line, after the date and time.
        /// </summary>
        public static void WriteLog(string message)
        {
            File.AppendAllText(logFileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
