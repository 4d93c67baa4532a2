// Stand-in for the native service component's trace sink: appends to the file DEVICEHUB_TRACE names, else drops.
using System;
using System.IO;

namespace Nokia_DeviceHub_ServiceWinPRT
{
    public static class TracerS
    {
        private static readonly object Sync = new object();

        public static void Trace(string text)
        {
            var file = Environment.GetEnvironmentVariable("DEVICEHUB_TRACE");
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            try
            {
                lock (Sync) File.AppendAllText(file, text);
            }
            catch (IOException)
            {
            }
        }
    }
}
