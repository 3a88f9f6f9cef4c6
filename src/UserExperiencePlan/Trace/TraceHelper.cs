using System;

namespace BrileTia.UserExperiencePlan.Trace
{
    /// <summary>
    /// Writes the trace lines to the console, one line each.
    /// </summary>
    public class TraceHelper
    {
        public static void Method(string message, string tag)
        {
            Write(message, tag);
        }

        public static void Network(string message, string tag)
        {
            Write(message, tag);
        }

        private static void Write(string message, string tag)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + tag + "] " + message);
        }
    }
}
