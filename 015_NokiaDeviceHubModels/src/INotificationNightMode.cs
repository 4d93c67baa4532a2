/*
 * Night-mode start and end times, whether night mode is current, and loading from and writing to a
 * string.
 */
using System;

namespace Nokia.DeviceHub.Models
{
    public interface INotificationNightMode
    {
        TimeSpan StartTime { get; set; }
        TimeSpan EndTime { get; set; }
        bool IsInNightMode { get; }

        void LoadFromString(string nightMode);
        string ToString();
    }
}
