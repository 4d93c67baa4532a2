namespace Nokia.DeviceHub.WirelessChargingPlate.ViewModels
{
    using Models;
    using System;
    using System.Collections.Generic;
    using Utils;
    using IAppNotifications = DeviceHub.Models.IAppNotifications;
    using Resx = L10n.Resx;

    /// <summary>
    /// Contains data for the first tab
    /// </summary>
    public class SettingsControlViewModel : NotifyPropertyChanged, IDisposable
    {
        private readonly IModel _model;

        private bool _isBatteryNotificationEnabled;

        private bool _isApplicationNotificationEnabled;

        private bool _isInitialized;

        /// <summary>
        /// -1 marks a value not yet read from the model. The first value from the model therefore
        /// always counts as a change: it is notified and written back. Until then the light reads
        /// as off.
        /// </summary>
        private int _lightBrightness = -1;

        private bool _isNightModeEnabled;

        private DateTime _startTime;

        private DateTime _endTime;

        private bool _isConnected;

        /// <summary>
        /// Only IsInitialized is read here; the other values keep their defaults until Initialize
        /// runs.
        /// </summary>
        public SettingsControlViewModel(IModel model)
        {
            this._model = model;
            this._model.PropertyChanged += OnModelPropertyChanged;
            // IsInitialized is always the inverse of the model's IsInitializing.
            this.IsInitialized = !this._model.IsInitializing;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the allocated resources.
        /// </summary>
        /// <param name="disposing">If <c>true</c>
        /// managed resources should be disposed; otherwise, only
        /// unmanaged resources should be released.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the subscription is released; the model is disposed by its owner, not here.
            if (disposing && this._model != null)
            {
                this._model.PropertyChanged -= OnModelPropertyChanged;
            }
        }

        /// <summary>
        /// Gets the Model.
        /// </summary>
        /// <value>The Model.</value>
        public IModel Model
        {
            get { return this._model; }
        }

        /// <summary>
        /// Called when the model's properties have changed.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">An <see cref="System.ComponentModel.PropertyChangedEventArgs"/>
        /// instance containing the event data.</param>
        private void OnModelPropertyChanged(
            object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only these names are copied; every other model property is ignored. Each copy goes
            // through the public setter, which also writes the value back to the model.
            if (e.PropertyName.Equals("LightBrightness"))
            {
                this.LightBrightness = this._model.LightBrightness;
            }
            else if (e.PropertyName.Equals("IsBatteryNotificationEnabled"))
            {
                this.IsBatteryNotificationEnabled =
                         this._model.IsBatteryNotificationEnabled;
            }
            else if (e.PropertyName.Equals("IsApplicationNotificationEnabled"))
            {
                this.IsApplicationNotificationEnabled =
                this._model.IsApplicationNotificationEnabled;
            }
            else if (e.PropertyName.Equals("IsInitializing"))
            {
                this.IsInitialized = !this._model.IsInitializing;
            }
            else if (e.PropertyName.Equals("NotificationApps"))
            {
                // ApplicationNotifications has no field of its own and reads the model, so raising
                // the name is enough.
                this.OnPropertyChanged("ApplicationNotifications");
            }
            else if (e.PropertyName.Equals("IsNightModeEnabled"))
            {
                this.IsNightModeEnabled = this._model.IsNightModeEnabled;
            }
            else if (e.PropertyName.Equals("StartTime"))
            {
                this.StartTime = this._model.StartTime;
            }
            else if (e.PropertyName.Equals("EndTime"))
            {
                this.EndTime = this._model.EndTime;
            }
            else if (e.PropertyName.Equals("IsConnected"))
            {
                this.IsConnected = this._model.IsConnected;
            }
        }

        /// <summary>
        /// Method to initialize this instance.
        /// </summary>
        public void Initialize()
        {
            this.IsBatteryNotificationEnabled = this._model.IsBatteryNotificationEnabled;
            this.IsApplicationNotificationEnabled =
                this._model.IsApplicationNotificationEnabled;
            this.IsInitialized = !this._model.IsInitializing;
            // Must run before DisplayControls is raised, because that getter reads
            // _lightBrightness.
            this.LightBrightness = this._model.LightBrightness;
            // The DisplayControls setter ignores its value and only raises the notification; the
            // getter computes the result. Initialize reads IsConnected from the model first.
            this.IsConnected = this._model.IsConnected;
            this.DisplayControls = ((this._lightBrightness > 0) && (this._isConnected));
            this.IsNightModeEnabled = this._model.IsNightModeEnabled;
            this.StartTime = this._model.StartTime;
            this.EndTime = this._model.EndTime;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
        public bool IsInitialized
        {
            get
            {
                return this._isInitialized;
            }

            set
            {
                this._isInitialized = value;
                this.OnPropertyChanged("IsInitialized");
            }
        }

        /// <summary>
        /// Gets or sets the light brightness.
        /// </summary>
        /// <value>The light brightness.</value>
        public int LightBrightness
        {
            get
            {
                return this._lightBrightness;
            }

            set
            {
                if (this._lightBrightness != value)
                {
                    // The field is updated before the model is written. If the model echoes
                    // LightBrightness back through OnModelPropertyChanged, the equality check
                    // above then sees the same value and stops the loop.
                    this._lightBrightness = value;
                    this._model.LightBrightness = value;
                    this.OnPropertyChanged("LightBrightness");
                    this.OnPropertyChanged("IsLightOn");
                    this.OnPropertyChanged("DisplayControls");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is light on.
        /// </summary>
        /// <value><c>true</c> if this instance is light on; otherwise, <c>false</c>.</value>
        public bool IsLightOn
        {
            get
            {
                // Both 0 and the unread value -1 count as off.
                return this._lightBrightness > 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SettingsControlViewModel"/> is connected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            get
            {
                return this._isConnected;
            }

            set
            {
                // No equality check: every assignment raises both names, even when the value is
                // the same.
                this._isConnected = value;
                this.OnPropertyChanged("IsConnected");
                this.OnPropertyChanged("DisplayControls");
            }
        }
    
        /// <summary>
        /// Gets or sets a value indicating whether [display controls].
        /// </summary>
        /// <value><c>true</c> if [display controls]; otherwise, <c>false</c>.</value>
        public bool DisplayControls
        {
            get
            {
                // Controls show only while the light is on and the plate is connected. Both
                // IsConnected and LightBrightness raise this name.
                return (this._lightBrightness > 0) && (this._isConnected);
            }

            set
            {
                this.OnPropertyChanged("DisplayControls");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is battery notification enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is battery notification enabled; otherwise, <c>false</c>.</value>
        public bool IsBatteryNotificationEnabled
        {
            get
            {
                return this._isBatteryNotificationEnabled;
            }

            set
            {
                if (this._isBatteryNotificationEnabled != value)
                {
                    // Field first, then model, for the same echo reason as LightBrightness.
                    this._isBatteryNotificationEnabled = value;
                    this._model.IsBatteryNotificationEnabled = value;
                    this.OnPropertyChanged("IsBatteryNotificationEnabled");
                    this.OnPropertyChanged("BatteryNotificationStatus");
                }
            }
        }

        /// <summary>
        /// Gets the battery notification status.
        /// </summary>
        /// <value>The battery notification status.</value>
        public string BatteryNotificationStatus
        {
            get
            {
                return this.IsBatteryNotificationEnabled ?
                   Resx.AppResources.NLNokiaDeviceHubOnToggleText :
                   Resx.AppResources.NLNokiaDeviceHubOffToggleText;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is application notification enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is application notification enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsApplicationNotificationEnabled
        {
            get
            {
                return this._isApplicationNotificationEnabled;
            }

            set
            {
                if (this._isApplicationNotificationEnabled != value)
                {
                    // Field first, then model, for the same echo reason as LightBrightness.
                    this._isApplicationNotificationEnabled = value;
                    this._model.IsApplicationNotificationEnabled = value;
                    this.OnPropertyChanged("IsApplicationNotificationEnabled");
                    this.OnPropertyChanged("ApplicationNotificationStatus");
                }
            }
        }

        /// <summary>
        /// Gets the application notification status.
        /// </summary>
        /// <value>The application notification status.</value>
        public string ApplicationNotificationStatus
        {
            get
            {
                return this.IsApplicationNotificationEnabled ?
                Resx.AppResources.NLNokiaDeviceHubOnToggleText :
                Resx.AppResources.NLNokiaDeviceHubOffToggleText;
            }
        }

        /// <summary>
        /// Gets or sets the application notifications.
        /// </summary>
        /// <value>The application notifications.</value>
        public IList<IAppNotifications> ApplicationNotifications
        {
            get
            {
                // Returns the model's own list. Changes made inside it are announced only when the
                // model raises NotificationApps.
                return this._model.NotificationApps;
            }

            set
            {
                this._model.NotificationApps = value;
                this.OnPropertyChanged("ApplicationNotifications");
            }
        }

        #region Night Mode

        /// <summary>
        /// Gets or sets a value indicating whether this instance is night mode enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is night mode enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsNightModeEnabled
        {
            get { return this._isNightModeEnabled; }

            set
            {
                if (this._isNightModeEnabled != value)
                {
                    // Field before model, as for LightBrightness, so an echoed IsNightModeEnabled
                    // stops at the check above.
                    this._isNightModeEnabled = value;
                    this._model.IsNightModeEnabled = value;
                    this.OnPropertyChanged("IsNightModeEnabled");
                    this.OnPropertyChanged("NightModeStatus");
                }
            }
        }

        /// <summary>
        /// Gets the night mode status.
        /// </summary>
        /// <value>The night mode status.</value>
        public string NightModeStatus
        {
            get
            {
                return this.IsNightModeEnabled ?
                    Resx.AppResources.NLNokiaDeviceHubOnToggleText :
                    Resx.AppResources.NLNokiaDeviceHubOffToggleText;
            }
        }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime StartTime
        {
            get { return this._startTime; }

            set
            {
                this._startTime = value;
                // There is no equality check, so every change that arrives from the model is
                // written straight back to it. The same holds for EndTime.
                this._model.StartTime = value;
                this.OnPropertyChanged("StartTime");
            }
        }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>The end time.</value>
        public DateTime EndTime
        {
            get { return this._endTime; }

            set
            {
                this._endTime = value;
                this._model.EndTime = value;
                this.OnPropertyChanged("EndTime");
            }
        }
        #endregion
    }
}
