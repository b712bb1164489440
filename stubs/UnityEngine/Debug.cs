// Stands in for the Unity engine: Debug. Every line goes to stdout and into EngineHost.log.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        static void Write(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            EngineHost.log.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message) { Write(message); }
        public static void LogWarning(object message) { Write(message); }
        public static void LogError(object message) { Write(message); }

        // As Unity prints it: "<ExceptionType>: <message>" followed by the stack.
        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        public static void Assert(bool condition)
        {
            if (!condition) Write("Assertion failed");
        }
    }
}
