// Stand-in for the maker's separate logging library, which can't be had here. Each entry goes
// through System.Diagnostics.Trace, so the calling program's trace listeners decide where it goes.
using System;
using System.Diagnostics;

namespace taltaVel.ExceptionHandler
{
    /// <summary>
    /// Writes log entries through System.Diagnostics.Trace.
    /// </summary>
    public class Logger
    {
        private static readonly Logger handler = new Logger();

        /// <summary>
        /// Returns the shared log handler.
        /// </summary>
        public static Logger GetLogHandler()
        {
            return handler;
        }

        /// <summary>
        /// Writes an information entry.
        /// </summary>
        public void LogInfo(string message)
        {
            Trace.TraceInformation(message);
        }

        /// <summary>
        /// Writes an information entry followed by the exception's text.
        /// </summary>
        public void LogInfo(string message, Exception exception)
        {
            Trace.TraceInformation(message + exception);
        }

        /// <summary>
        /// Writes an error entry.
        /// </summary>
        public void LogError(string message)
        {
            Trace.TraceError(message);
        }

        /// <summary>
        /// Writes an error entry followed by the exception's text.
        /// </summary>
        public void LogError(string message, Exception exception)
        {
            Trace.TraceError(message + exception);
        }

        /// <summary>
        /// Writes a fatal entry, as an error.
        /// </summary>
        public void LogFatal(string message)
        {
            Trace.TraceError(message);
        }

        /// <summary>
        /// Writes a fatal entry, as an error, followed by the exception's text.
        /// </summary>
        public void LogFatal(string message, Exception exception)
        {
            Trace.TraceError(message + exception);
        }
    }
}
