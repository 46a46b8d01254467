using System;
using System.IO;
using FenveLia.Utilities.AppDomainUtils;

namespace FenveLia.Revit.SmartBrowser.LoggerUtilities
{
    /// <summary>
    /// Appends to the add-in's log file in the per-user application data folder.
    /// </summary>
    public static class LoggingUtilities
    {
        private const string LogFileName = "SmartBrowser.log";

        public static void WriteToLogFile(string message)
        {
            File.AppendAllText(ApplicationData.GetFileName(LogFileName, false), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{Environment.NewLine}");
        }

        public static void WriteToLogFile(this Exception exception)
        {
            WriteToLogFile(exception.ToString());
        }
    }
}
