// Stand-in for BLSoft.ErrorLog and BLSoft.ErrorLogType, from the outside library BLSoft that no
// registry serves. It writes each entry as one line to standard error.
using System;

namespace BLSoft
{
    /// <summary>
    /// The kind of an error log entry.
    /// </summary>
    public enum ErrorLogType
    {
        General
    }

    /// <summary>
    /// Logs errors as "type: message" lines on standard error.
    /// </summary>
    public static class ErrorLog
    {
        public static void Log(ErrorLogType type, string message)
        {
            Console.Error.WriteLine(type + ": " + message);
        }
    }
}
