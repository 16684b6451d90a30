/*
 * Sends launcher log messages to the handler returned by Logger.GetLogHandler(), choosing the
 * handler method by level. Each call fetches the handler again. The message's runtime type decides
 * what is written: an Exception goes with an empty message, a string gets the "Universal Launcher
 * : " prefix, and any other object is not written. The overloads that take a Type ignore it and
 * forward to the one-argument method.
 */
using System;
using taltaVel.ExceptionHandler;
namespace DorreVan.Common.Utility.Logging
{
    public static class Log
    {
        /// <summary>
        /// Info always writes, so info logging is always enabled.
        /// </summary>
        public static bool IsInfoEnabled
        {
            get { return true; }
        }

        public static void Debug(Object message)
        {
            // Debug has no level of its own here, because both branches write through LogInfo, the
            // same as Info.
            if (message is Exception)
                Logger.GetLogHandler().LogInfo(System.String.Empty, (Exception)message);

            // No object is both a string and an Exception, so at most one handler call happens;
            // null matches neither check and is dropped.
            if (message is string)
                Logger.GetLogHandler().LogInfo("Universal Launcher : " + message);
        }

        public static void Info(Object message)
        {
            if (message is Exception)
                Logger.GetLogHandler().LogInfo(System.String.Empty, (Exception)message);

            if (message is string)
                Logger.GetLogHandler().LogInfo("Universal Launcher : " + message);
        }

        public static void Error(Object message)
        {
            if (message is Exception)
                Logger.GetLogHandler().LogError(System.String.Empty, (Exception)message);

            if (message is string)
                Logger.GetLogHandler().LogError("Universal Launcher : " + message);
        }

        public static void Fatal(Object message)
        {
            if (message is Exception)
                Logger.GetLogHandler().LogFatal(System.String.Empty, (Exception)message);

            if (message is string)
                Logger.GetLogHandler().LogFatal("Universal Launcher : " + message);
        }

        public static void Debug(Object message, Type currtype)
        {
            Log.Debug(message);
        }

        public static void Info(Object message, Type currtype)
        {
            Log.Info(message);
        }

        public static void Error(Object message, Type currtype)
        {
            Log.Error(message);
        }

        public static void Fatal(Object message, Type currtype)
        {
            Log.Fatal(message);
        }

        public static bool HandleException(Exception ex, String policy)
        {
            // Logs at error level whatever the policy is. Returning false tells callers such as
            // the security rules to return a failure instead of rethrowing.
            Logger.GetLogHandler().LogError(System.String.Empty, ex);
            return false;
        }
        public static bool HandleException(Exception ex, Type t)
        {
            Logger.GetLogHandler().LogError(System.String.Empty, ex);
            return false;
        }
        /// <summary>
        /// GetPolicyForType(Type t)
        /// </summary>
        private static String GetPolicyForType(Type t)
        {
            return String.Empty;
        }

        /// <summary>
        /// CheckLogEnabledForType(t)
        /// </summary>
        private static bool CheckLogEnabledForType(Type t)
        {
            return false;
        }
    }
}
