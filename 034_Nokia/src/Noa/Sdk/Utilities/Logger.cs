using System;
using System.Diagnostics;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// The SDK's trace log: one line per call, tagged with the class that wrote it. Lines go to the
    /// debug output; with the environment variable NOA_SDK_LOG=1 they also go to standard error.
    /// </summary>
    internal static class Logger
    {
        private static readonly bool ToStandardError =
            Environment.GetEnvironmentVariable("NOA_SDK_LOG") == "1";

        internal static void Log(object sender, string message)
        {
            string tag = sender == null ? "Noa" : (sender as Type ?? sender.GetType()).Name;
            string line = DateTime.UtcNow.ToString("HH:mm:ss.fff") + " [" + tag + "] " + message;
            Debug.WriteLine(line);
            if (ToStandardError)
            {
                Console.Error.WriteLine("[noa] " + line);
            }
        }
    }
}
