/*
 * A demo model for a wireless charging plate that reports fixed values in place of live device
 * data. Initialize asks the notification device provider for the device behind the selected device
 * and initializes it if needed. It then sets the connection and charging status, clears the
 * initializing flag, and invokes the completion callback. Property setters raise change
 * notifications by name so bound views refresh, and night mode is exposed through two property
 * names backed by one field.
 */
using Nokia.DeviceHub.AppBLEDevices;
using Nokia.DeviceHub.Models;
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.WirelessChargingPlate.Models
{
    /// <summary>
    /// Model class for wireless charging plate.
    /// </summary>
    public class DemoModel : Utils.NotifyPropertyChanged, IModel
    {
        #region Fields
        private readonly NotificationDeviceProvider _notificationDeviceProvider;
        private readonly IDevice _selectedDevice;
        private bool _isInitializing;
        private bool _isConnected = false;
        private AvailabilityStatusType _status;
        private bool _isNightModeEnabled;
        #endregion

        #region Constructor
        public DemoModel(NotificationDeviceProvider notificationDeviceProvider, IDevice selectedDevice)
        {
            _notificationDeviceProvider = notificationDeviceProvider;
            _selectedDevice = selectedDevice;
            // Setting the flag through the property raises a change notification, so bound views
            // show the loading state from construction until Initialize finishes.
            IsInitializing = true;
        }
        #endregion

        #region Properties
        public Action InitializationComplete { get; set; }

        public bool IsInitializing
        {
            get
            {
                return _isInitializing;
            }
            private set
            {
                _isInitializing = value;
                OnPropertyChanged("IsInitializing");
            }
        }

        public INotificationDevice NotificationDevice { get; private set; }

        public NotificationApps NotificationAppHandler { get; set; }

        /// <summary>
        /// A new tuple is built on each read, holding the current local time and a fixed
        /// coordinate, so the timestamp differs on every access.
        /// </summary>
        public Tuple<DateTime, GeoCoordinate, string> LastSeenInfo
        {
            get
            {
                return new Tuple<DateTime, GeoCoordinate, string>(
                    DateTime.Now,
                    new GeoCoordinate(64, 25),
                    "Helsinki");
            }
        }
        public string DeviceName
        {
            get
            {
                return "Demo Wireless Charger";
            }
        }

        public int LightBrightness { get; set; }

        public bool IsBatteryNotificationEnabled { get; set; }

        public bool IsApplicationNotificationEnabled { get; set; }

        public bool IsConnected { get { return _isConnected; }
            set
            {
                _isConnected = value;
                OnPropertyChanged("IsConnected");
            }
        }
        public AvailabilityStatusType Status
        {
            get
            {
                return _status;
            }
            private set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Each read returns a new empty list, and assigned values are not stored, so callers
        /// always see zero apps.
        /// </summary>
        public IList<IAppNotifications> NotificationApps
        {
            get
            {
               return new List<IAppNotifications>();
            }
            set
            {
              
            }
        }

        public bool IsNightModeEnabled
        {
            get
            {
                return _isNightModeEnabled;
            }
            set
            {
                _isNightModeEnabled = value;
                OnPropertyChanged("IsNightModeEnabled");
                // IsInNightMode reads the same field, so it needs its own notification, or views
                // bound to it would not refresh when night mode changes.
                OnPropertyChanged("IsInNightMode");
            }
        }

        public bool IsInNightMode
        {
            get
            {
                return _isNightModeEnabled;
            }
        }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// If the provider returns null, InitializeAsync is skipped, but the properties are still
        /// set and the callback still fires. If an awaited call throws, IsInitializing stays true
        /// and the callback is not invoked.
        /// </summary>
        public async Task Initialize()
        {
            NotificationDevice = await _notificationDeviceProvider.GetNotificationDeviceFor(_selectedDevice);
            if (NotificationDevice != null && !NotificationDevice.IsInitialized)
            {
                await NotificationDevice.InitializeAsync();
            }
            InitializeProperties();
            // The flag is cleared only after the properties are set, so observers reacting to it
            // see the final connection and status values.
            IsInitializing = false;
            if (InitializationComplete != null)
            {
                InitializationComplete();
            }
        }

        /// <summary>
        /// These values are fixed and do not depend on the state of the notification device.
        /// </summary>
        private void InitializeProperties()
        {
            IsConnected = true;
            Status = AvailabilityStatusType.ChargingFull;
        }

        public void Dispose()
        {
        }

        public void AddNotificationApp(IAppNotifications notificationApp)
        {

        }

        public void RemoveNotificationApp(IAppNotifications notificationApp)
        {
        }

        public void ReplaceNotificationApp(IAppNotifications newValue, IAppNotifications oldValue)
        {

        }

        #endregion
    }
}
