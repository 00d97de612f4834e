// Stand-in of the Unity engine (UnityEngine.Debug, Logger): log lines written to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Error: " + exception.GetType().FullName + ": " + exception.Message);
            Console.Error.WriteLine(exception);
        }

        static string Text(object message)
        {
            return message?.ToString() ?? "Null";
        }
    }

    /// <summary>
    /// Empty in this stub, while Unity's Logger implements ILogger and logs.
    /// </summary>
    public class Logger
    {
    }
}
