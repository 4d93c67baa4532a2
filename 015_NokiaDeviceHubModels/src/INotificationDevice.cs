using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Models
{
    /// <summary>
    /// Disposable; instances come from the provider and should be handed back through
    /// ReleaseNotificationDevice.
    /// </summary>
    public interface INotificationDevice : INotifyPropertyChanged, IDisposable
    {
        bool IsInitialized { get; }
        bool IsWaitingForDevice { get; }
        
        /// <summary>
        /// Read-only here; change it through SetNotificationIndicatorLevelAsync, which reports
        /// success.
        /// </summary>
        int NotificationIndicatorLevel { get; }

        bool IsNotificationStatusEnabled { get; set; }
        bool IsBatteryNotificationStatusEnabled { get; set; }
        bool IsBatteryLowActive { get; set; }
        bool IsApplicationNotificationActive { get; set; }
        bool IsDemoActive { get; set; }

        List<IAppNotifications> NotificationApps { get; }

        bool IsNightModeEnabled { get; }

        TimeSpan NightModeStartTime { get; }
        TimeSpan NightModeEndTime { get; }

        /// <summary>
        /// Await this before relying on the settings below; IsInitialized reflects completion.
        /// </summary>
        Task InitializeAsync();

        Task SetNotificationApplicationsAsync(List<IAppNotifications> apps);
        Task SetNightModeStatusAsync(bool enabled);

        /// <summary>
        /// Setting the nightmode start or endtime
        /// Since the implementation will handle sending the data to the device once one of
        /// the values has been set, we have to distinguisch between start and end time here.
        /// </summary>
        /// <param name="time">The requested new time value</param>
        /// <param name="type">The enum value whether it is the start or end time value</param>
        Task SetNightModeAsync(TimeSpan time, TimeType type);

        Task<bool> SetNotificationIndicatorLevelAsync(int level);

        /// <summary>
        /// Resets the accessory itself, not only the values held on the phone.
        /// </summary>
        Task RestoreFactorySettingsAsync();
    }

    /// <summary>
    /// Chooses which night-mode bound SetNightModeAsync updates.
    /// </summary>
    public enum TimeType
    {
        StartTime,
        EndTime
    }
}
