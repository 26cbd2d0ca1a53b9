// Stand-in for the Unity engine's Debug log: messages go to standard error and to Application.logMessageReceived.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log, "");
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning, "Warning: ");
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, "Error: ");
        }

        private static void Write(object message, LogType type, string prefix)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(prefix + text);
            // Only errors get a stack trace here. Unity by default also passes one to
            // logMessageReceived for logs and warnings.
            string stackTrace = type == LogType.Error ? new StackTrace(2, false).ToString() : "";
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
