/*
 * Binds one wireless charging plate to a settings view. It wraps the device record for name,
 * status and last-seen data. It also wraps a notification device fetched from the provider for
 * light brightness, the battery and app notification flags, and night mode. The constructor
 * subscribes to the device and marks the model as initializing; Initialize must then be awaited to
 * fetch and prepare the notification device, build a NightMode on it, copy the current values into
 * the properties and fire InitializationComplete. Setters push changes to the notification device,
 * while change handlers pull device-side changes back through paths that do not write them again.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Device.Location;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Models;
using System.Collections.Generic;
using Nokia.DeviceHub.AppBLEDevices;
using Nokia.DeviceHub.L10n.Resx;


namespace Nokia.DeviceHub.WirelessChargingPlate.Models
{
    /// <summary>
    /// Represents a data context and view model for Wireless Charging Plate. 
    /// </summary>
    public class Model : NotifyPropertyChanged, IDisposable, Nokia.DeviceHub.WirelessChargingPlate.Models.IModel
    {
        #region MemberVariables

        /// <summary>
        /// Queried once per Initialize call for the notification device that belongs to the current
        /// device.
        /// </summary>
        readonly INotificationDeviceProvider _notificationDeviceProvider;
        IDevice _device;
        bool _isApplicationNotificationEnabled;
        bool _isBatteryNotificationEnabled;
        bool _isConnected;
        bool _isInitializing;
        int _lightBrightness;
        /// <summary>
        /// Assigned from outside through NotificationAppHandler, and it must be set before
        /// Initialize runs, because InitializeProperties reads its IsInitialized without a null
        /// check.
        /// </summary>
        NotificationApps _notificationAppHandler;
        IList<IAppNotifications> _notificationApps;
        MyrskyNotificationDevice _notificationDevice;
        /// <summary>
        /// Exists only after Initialize obtained a notification device; the getters guard for null,
        /// but the setters of IsNightModeEnabled, StartTime and EndTime require it.
        /// </summary>
        NightMode _nightMode;
       
        #endregion

        #region Properties

        /// <summary>
        /// Invoked at the end of each Initialize call, after IsInitializing has been set back to
        /// false.
        /// </summary>
        public Action InitializationComplete { get; set; }
        #endregion

        #region Constructor/Deconstructor

        public Model(INotificationDeviceProvider notificationDeviceProvider, IDevice device)
        {
            // Stays true until Initialize has copied the device values into the properties.
            IsInitializing = true;
            Device = device;
            _notificationDeviceProvider = notificationDeviceProvider;
        }

        #endregion

        #region Private props

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_device != null)
                {
                    // Detaching the handler keeps the device from calling back into a disposed
                    // model.
                    _device.PropertyChanged -= OnDevicePropertyChanged;
                    _device = null;
                }
                if (NotificationDevice != null)
                {
                    NotificationDevice.PropertyChanged -= OnNotificationDevicePropertyChanged;
                    // The notification device is disposed here as well as detached, so the model
                    // treats it as its own.
                    NotificationDevice.Dispose();
                    NotificationDevice = null;
                }
                if (_notificationAppHandler != null)
                {
                    _notificationAppHandler.PropertyChanged -= OnNotificationAppHandlerPropertyChanged;
                    _notificationAppHandler = null;
                }
                if (_nightMode != null)
                {
                    _nightMode.PropertyChanged -= _nightMode_PropertyChanged;
                    _nightMode.Dispose();
                }
            }
        }

        private IDevice Device
        {
            get { return _device; }
            set
            {
                _device = value;
                // The handler keeps IsConnected and Status in step with the device's Status
                // changes.
                _device.PropertyChanged += OnDevicePropertyChanged;
                OnPropertyChanged("Device");
            }
        }

        public Tuple<DateTime, GeoCoordinate, string> LastSeenInfo
        {
            // Falls back to the previous last-seen record when no current one is set.
            get { return _device.LastSeenInfo ?? _device.PrevLastSeenInfo; }
        }
        #endregion

        #region IModel members

        public string DeviceName
        {
            // Picks the nickname first, then the friendly name, then a localized default; with an
            // empty nickname and a friendly name set, the friendly name is returned.
            get
            {
                if (_device != null)
                {
                    // friendly name could be null when BLE connector directly connects
                    if (!String.IsNullOrEmpty(_device.Nickname))
                    {
                        return _device.Nickname;
                    }
                    if (!String.IsNullOrEmpty(_device.FriendlyName))
                    {
                        return _device.FriendlyName;
                    }
                }
                // device object or friendly name property are unavailable
                return AppResources.NLNokiaDeviceHubChargingPlateAccessoryNameText;
            }
        }

        public async Task Initialize()
        {
            // The old handler is removed first so that a repeated Initialize leaves no
            // subscription on the previous notification device.
            if(NotificationDevice != null)
                NotificationDevice.PropertyChanged -=OnNotificationDevicePropertyChanged;

            // The "as" cast yields null for any other device type, which takes the path without
            // brightness, flags or night mode.
            NotificationDevice = await _notificationDeviceProvider.GetNotificationDeviceFor(_device) as MyrskyNotificationDevice;

            if (NotificationDevice != null)
            {
                NotificationDevice.PropertyChanged += OnNotificationDevicePropertyChanged;
                // An already initialized device is used as it is instead of being initialized
                // again.
                if (!NotificationDevice.IsInitialized)
                {
                    await NotificationDevice.InitializeAsync();
                }
                // NightMode is built only after the device is initialized, because its Initialize
                // reads the night-mode times and flag from the device.
                _nightMode = new NightMode(NotificationDevice);
                _nightMode.PropertyChanged += _nightMode_PropertyChanged;
             }
            // Without a notification device, only the connection state and the apps are read.
            InitializeProperties();
            IsInitializing = false;
            if (InitializationComplete != null)
                InitializationComplete();
           
        }

        private void _nightMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any NightMode change, including the timer's periodic IsActive notice, is surfaced as
            // IsInNightMode.
            if (_nightMode != null)
                OnPropertyChanged("IsInNightMode");
        }
        private void InitializeProperties()
        {
            // Both Online and Paired count as connected; any other status counts as disconnected.
            IsConnected = _device.Status == AvailabilityStatusType.Online || _device.Status == AvailabilityStatusType.Paired;
            if (NotificationDevice != null)
            {
                // SetLightBrightness is used instead of the setter so that the value just read
                // from the device is not written back to it.
                SetLightBrightness(_notificationDevice.NotificationIndicatorLevel);
                IsBatteryNotificationEnabled = NotificationDevice.IsBatteryNotificationStatusEnabled;
                IsApplicationNotificationEnabled = NotificationDevice.IsNotificationStatusEnabled;
            }
            // The app list is read only if the handler has already loaded it; otherwise the first
            // enabling of app notifications triggers the load.
            if (NotificationAppHandler.IsInitialized)
                NotificationApps = NotificationAppHandler.Current;
            if (_nightMode != null)
                _nightMode.Initialize();
            OnPropertyChanged("DeviceName");
        }

        public INotificationDevice NotificationDevice
        {
            get { return _notificationDevice; }
            // The value is stored only as MyrskyNotificationDevice, so any other implementation is
            // kept as null.
            private set { _notificationDevice = value as MyrskyNotificationDevice; }
        }

        public NotificationApps NotificationAppHandler
        {
            get { return _notificationAppHandler; }
            set
            {
                if (_notificationAppHandler != value)
                {
                    _notificationAppHandler = value;
                    // Removing before adding keeps at most one subscription of this model on the
                    // new handler.
                    _notificationAppHandler.PropertyChanged -= OnNotificationAppHandlerPropertyChanged;
                    _notificationAppHandler.PropertyChanged += OnNotificationAppHandlerPropertyChanged;
                }
            }
        }

        public bool IsInitializing
        {
            get { return _isInitializing; }
            set
            {
                _isInitializing = value;
                OnPropertyChanged("IsInitializing");
            }
        }

        public int LightBrightness
        {
            get { return _lightBrightness; }
            set
            {
                // An unchanged value causes neither a notification nor a device write; the device
                // call below is not awaited.
                if (_lightBrightness != value)
                {
                    _lightBrightness = value;
                    OnPropertyChanged("LightBrightness");
                    if (NotificationDevice != null)
                    {
                        NotificationDevice.SetNotificationIndicatorLevelAsync(value);
                    }
                }
            }
        }

        /// <summary>
        /// Variable to set value LightBrightness
        /// </summary>
        /// <param name="lightBrightness">The lightbrightness value.</param>
        private void SetLightBrightness(int lightBrightness)
        {
            // Updates the cached level and notifies without writing to the device, for values that
            // came from the device itself.
            if (_lightBrightness != lightBrightness)
            {
                _lightBrightness = lightBrightness;
                OnPropertyChanged("LightBrightness");
            }
        }

        public bool IsBatteryNotificationEnabled
        {
            get { return _isBatteryNotificationEnabled; }
            set
            {
                if (_isBatteryNotificationEnabled != value)
                {
                    _isBatteryNotificationEnabled = value;
                    OnPropertyChanged("IsBatteryNotificationEnabled");
                    if (NotificationDevice != null)
                    {
                        // The battery flag goes straight to the device, with no loading step like
                        // the app flag has.
                        NotificationDevice.IsBatteryNotificationStatusEnabled = value;
                    }
                }
            }
        }

        public bool IsApplicationNotificationEnabled
        {
            get { return _isApplicationNotificationEnabled; }
            set
            {
                if (_isApplicationNotificationEnabled != value)
                {
                    // Switching off, or switching on once the app list is loaded, applies at once;
                    // only switching on before the first load has to wait.
                    if (NotificationAppHandler.IsInitialized
                        || value == false)
                    {
                        EnableNotificationAppsInternal(value);
                    }
                    else
                    {
                        //First time initialization
                        _isApplicationNotificationEnabled = value;
                        // The field was set above without a notification, so repeated sets of the
                        // same value are ignored during the load; on success the flag is applied
                        // and the app list is taken, and on failure the flag is switched off and
                        // that is notified.
                        NotificationAppHandler.Initialize(
                            () =>
                            {
                                EnableNotificationAppsInternal(value);
                                NotificationApps = NotificationAppHandler.Current;
                            },
                            () =>
                            {
                                EnableNotificationAppsInternal(false);
                            });
                    }
                }
            }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                // Notifies on every set, even when the value is unchanged.
                _isConnected = value;
                OnPropertyChanged("IsConnected");
            }
        }

        public AvailabilityStatusType Status
        {
            // Reports Undefined once Dispose has cleared the device.
            get { return _device != null ? _device.Status : AvailabilityStatusType.Undefined; }
            private set { _device.Status = value; }
        }

        public IList<IAppNotifications> NotificationApps
        {
            get { return _notificationApps; }
            set
            {
                _notificationApps = value;

                // An empty list forces app notifications off; assigning an empty list turns the
                // flag off and clears it on the device through EnableNotificationAppsInternal.
                if (_notificationApps.Count == 0)
                {
                    IsApplicationNotificationEnabled = false;
                }

                OnPropertyChanged("NotificationApps");
            }
        }

        public bool IsNightModeEnabled
        {
            get { return _nightMode != null && _nightMode.IsEnabled; }
            set
            {
                if (_nightMode.IsEnabled != value)
                {
                    _nightMode.IsEnabled = value;
                    OnPropertyChanged("IsNightModeEnabled");
                    // IsInNightMode is raised as well because IsActive depends on the enabled
                    // flag.
                    OnPropertyChanged("IsInNightMode");
                }
            }
        }

        public DateTime StartTime
        {
            get
            {
                if (_nightMode != null)
                    return _nightMode.StartTime;
                // Without a notification device there is no night mode, so the default DateTime is
                // shown.
                return default(DateTime);
            }
            set
            {
                if (_nightMode.StartTime != value)
                {
                    _nightMode.StartTime = value;
                    OnPropertyChanged("StartTime");
                }
            }
        }

        public DateTime EndTime
        {
            get
            {
                if (_nightMode != null)
                    return _nightMode.EndTime;
                return default(DateTime);
            }
            set
            {
                if (_nightMode.EndTime != value)
                {
                    _nightMode.EndTime = value;
                    OnPropertyChanged("EndTime");
                }
            }
        }

        public bool IsInNightMode
        {
            get { return _nightMode != null && _nightMode.IsActive; }
        }

        #endregion

        #region Utility Functions and Event Handlers

        void OnNotificationAppHandlerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Current"))
            {
                // The handler's Current list is the source for NotificationApps whenever it
                // reports a change.
                NotificationApps = NotificationAppHandler.Current;
            }
        }

        void OnDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Status")
            {
                // Same rule as in InitializeProperties, applied whenever the device reports a new
                // Status.
                IsConnected = _device.Status == AvailabilityStatusType.Online || _device.Status == AvailabilityStatusType.Paired;
                OnPropertyChanged("Status");
            }
        }

        void OnNotificationDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("NotificationIndicatorLevel"))
            {
                // A level changed on the device is taken over without being sent back.
                SetLightBrightness(_notificationDevice.NotificationIndicatorLevel);
            }
            else if (e.PropertyName.Equals("DeviceNotificationIndicatorLevel"))
            { }
            else if (e.PropertyName.Equals("NightModeStartTime") || e.PropertyName.Equals("NightModeEndTime"))
            {
                // Re-reading both times from the device also applies its enabled flag again.
                _nightMode.Initialize();
            }
        }

        // Function which turns ON/OFF notifications for applications.  
        private void EnableNotificationAppsInternal(bool value)
        {
            // The property change is always raised, but the device is written only when its flag
            // differs, which avoids redundant writes.
            _isApplicationNotificationEnabled = value;
            OnPropertyChanged("IsApplicationNotificationEnabled");
            if (NotificationDevice != null
                && (NotificationDevice.IsNotificationStatusEnabled != value))
            {
                NotificationDevice.IsNotificationStatusEnabled = value;
            }
        }

        #endregion

        public void AddNotificationApp(IAppNotifications notificationApp)
        {
            // The handler is called directly; the displayed list follows when the handler reports
            // a change of Current.
            NotificationAppHandler.Add(notificationApp, -1);
        }

        public void RemoveNotificationApp(IAppNotifications notificationApp)
        {
            NotificationAppHandler.Remove(notificationApp);
        }

        public void ReplaceNotificationApp(IAppNotifications newValue, IAppNotifications oldValue)
        {
            NotificationAppHandler.Replace(newValue, oldValue);
        }
    }
}
