/*
 * Prefixes each message with the local time to the millisecond and the managed thread ID, then
 * sends it with a trailing newline to TracerS.Trace.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Threading;
using Windows.Data.Json;
using Windows.Devices.Bluetooth;
using Nokia_DeviceHub_ServiceWinPRT;
using Nokia.DeviceHub.BackgroundBLEDevices;

namespace Nokia.DeviceHub.AppBLEDevices
{
    public class LoggerSwap : Ilog
    {
        public void Print(string str)
        {
            var dateTime = DateTime.Now;
            // In a custom format string, "/" and ":" are replaced by the current culture's date
            // and time separators.
            var date = dateTime.ToString("MM/dd/yyyy HH:mm:ss:fff");
            var threadID = Thread.CurrentThread.ManagedThreadId;
            Nokia_DeviceHub_ServiceWinPRT.TracerS.Trace((date + "-TID:" + threadID) + " " + str + "\n");
        }
    }
}
