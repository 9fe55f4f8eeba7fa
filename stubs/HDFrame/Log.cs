// Stand-in for the vendor's HDFrame framework (log file), written from its callers.
using System;
using System.IO;

namespace HDFrame.Log
{
    public enum ELogType
    {
        Log,
        Error,
        ERROR = Error,
        Exception
    }

    /// <summary>Appends entries to a log file in the temp folder.</summary>
    public static class LogWriter
    {
        public static string FileName { get; set; } = Path.Combine(Path.GetTempPath(), "EVNODOR.log");

        public static void Write(ELogType type, Exception exception, string data = null)
        {
            var text = DateTime.Now.ToString("s") + " " + type + ": " + exception + Environment.NewLine;
            if (!string.IsNullOrEmpty(data)) text += data + Environment.NewLine;
            lock (typeof(LogWriter)) File.AppendAllText(FileName, text);
        }
    }
}
