// Stands in for the Unity engine: Debug. Every line goes to stdout and into EngineHost.log.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        static void Write(string line)
        {
            EngineHost.log.Add(line);
            Console.WriteLine(line);
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message) { Write(Text(message)); }
        public static void Log(object message, Object context) { Write(Text(message)); }
        public static void LogWarning(object message) { Write(Text(message)); }
        public static void LogWarning(object message, Object context) { Write(Text(message)); }
        public static void LogError(object message) { Write(Text(message)); }
        public static void LogError(object message, Object context) { Write(Text(message)); }

        // As Unity prints it: "<ExceptionType>: <message>" followed by the stack.
        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        public static void Assert(bool condition)
        {
            if (!condition) Write("Assertion failed");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) Write(Text(message));
        }
    }
}
