/*
 * Stands in for a notification device without talking to any hardware. Settings live only in
 * memory, and every async method returns an already completed task. The night-mode state, the
 * indicator level and the initialized flag are written through DHObject.SetProperty, with the
 * method name passed as the name argument. Night-mode details have fixed values: the object is
 * null and the start and end times are zero.
 */
namespace Nokia.DeviceHub.AppBLEDevices
{
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.Implementation;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class DummyNotificationDevice : DHObject, INotificationDevice
    {
        private bool isNotificationStatusEnabled;
        private bool isBatteryNotificationStatusEnabled;
        private bool isNightModeEnabled;
        private int notificationIndicatorLevel;
        private bool isInitialized;
        private bool isWaitingForDevice;

        private List<IAppNotifications> apps;

        /// <summary>
        /// Defaults are night mode off, both notification kinds on, the indicator at the integer
        /// value of Medium, not initialized, and an empty app list.
        /// </summary>
        public DummyNotificationDevice(bool isWaitingDevice)
        {
            this.isWaitingForDevice = isWaitingDevice;
            this.isNightModeEnabled = false;
            this.isNotificationStatusEnabled = true;
            this.isBatteryNotificationStatusEnabled = true;
            this.isInitialized = false;
            this.notificationIndicatorLevel = (int)IndicatorColorIntensityType.Medium;
            this.apps = new List<IAppNotifications>();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Fixed when the object is built; nothing else changes it.
        /// </summary>
        public bool IsWaitingForDevice
        {
            get
            {
                return this.isWaitingForDevice;
            }
        }

        public bool IsNotificationStatusEnabled
        {
            get
            {
                return this.isNotificationStatusEnabled;
            }

            set
            {
                this.isNotificationStatusEnabled = value;
            }
        }

        public bool IsBatteryNotificationStatusEnabled
        {
            get
            {
                return this.isBatteryNotificationStatusEnabled;
            }

            set
            {
                this.isBatteryNotificationStatusEnabled = value;
            }
        }

        /// <summary>
        /// These three flags are plain auto-properties with no backing logic; they start false and
        /// keep whatever a caller assigns.
        /// </summary>
        public bool IsBatteryLowActive
        {
            get;
            set;
        }

        public bool IsApplicationNotificationActive
        {
            get;
            set;
        }

        public bool IsDemoActive
        {
            get;
            set;
        }

        public bool IsNightModeEnabled
        {
            get
            {
                return this.isNightModeEnabled;
            }
        }

        /// <summary>
        /// Always null, so callers that read night-mode details from this device must handle a
        /// missing object.
        /// </summary>
        public INotificationNightMode NightMode
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the internal list itself, so items a caller adds through this property stay in
        /// the device's list.
        /// </summary>
        public List<IAppNotifications> NotificationApps
        {
            get
            {
                return this.apps;
            }
        }

        public bool IsInitialized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Both night-mode times are a zero TimeSpan, whatever SetNightModeStatusAsync or
        /// SetNightModeAsync were given.
        /// </summary>
        public TimeSpan NightModeStartTime
        {
            get
            {
                return new TimeSpan(0, 0, 0);
            }
        }

        public TimeSpan NightModeEndTime
        {
            get
            {
                return new TimeSpan(0, 0, 0);
            }
        }

        public int NotificationIndicatorLevel
        {
            get
            {
                return this.notificationIndicatorLevel;
            }
        }

        /// <summary>
        /// Task.FromResult&lt;object&gt;(null) gives a task that has already completed, so awaiting
        /// it continues at once.
        /// </summary>
        public Task InitializeAsync()
        {
            this.SetProperty(ref this.isInitialized, true, "InitializeAsync");            
            return Task.FromResult<object>(null);
        }

        public Task SetNotificationApplicationsAsync(List<IAppNotifications> apps)
        {
            return Task.FromResult<object>(null);
        }

        public Task SetNightModeStatusAsync(bool enabled)
        {
            this.SetProperty(ref this.isNightModeEnabled, enabled, "SetNightModeStatusAsync");
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Completes at once and stores nothing, so the time and type passed in are not kept.
        /// </summary>
        public Task SetNightModeAsync(TimeSpan time, TimeType type)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Stores whatever int is passed, with no range check, and always completes with false.
        /// </summary>
        public Task<bool> SetNotificationIndicatorLevelAsync(int level)
        {
            this.SetProperty(ref this.notificationIndicatorLevel, level, "SetNotificationIndicatorLevelAsync");
            return Task.FromResult<bool>(false);
        }

        /// <summary>
        /// Completes at once; none of the stored settings are reset to their constructor defaults.
        /// </summary>
        public Task RestoreFactorySettingsAsync()
        {
            return Task.FromResult<object>(null);
        }
    }
}
