namespace Nokia.DeviceHub.WirelessChargingPlate.ViewModels
{
    using ContentProviders;
    using Models;
    using System;
    using Utils;

    /// <summary>
    /// View model for control
    /// </summary>
    public class WirelessChargingPlateViewModel : NotifyPropertyChanged, IDisposable
    {
        private OverviewControlViewModel _overviewControlViewModel;

        private SettingsControlViewModel _settingsControlViewModel;

        private NotificationPickerViewModel _notificationPickerViewModel;

        private IModel _model;

        private bool _isInitializing;

        private bool _isSelectingNotifierApplication;

        private string _deviceName;

        /// <summary>
        /// Initializes a new instance of the <see cref="WirelessChargingPlateViewModel"/> class.
        /// </summary>
        /// <param name="model">The model</param>
        public WirelessChargingPlateViewModel(IModel model)
        {
            // The view starts as initializing and stays so until the model raises IsInitializing
            // or Status.
            this.IsInitializing = true;
            this._model = model;
            this._model.PropertyChanged += OnModelPropertyChanged;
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
            // A status change and an initializing change both refresh the device name as well as
            // the flag.
            if (e.PropertyName == "IsInitializing" ||
                e.PropertyName == "Status")
            {
                if (this._model != null)
                {
                    this.IsInitializing = this._model.IsInitializing;
                    this.DeviceName = this._model.DeviceName;
                }
            }
            else if (e.PropertyName == "DeviceName" &&
                this._model != null)
            {
                this.DeviceName = this._model.DeviceName;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is initializing.
        /// </summary>
        /// <value><c>true</c> if this instance is initializing; otherwise, <c>false</c>.</value>
        public bool IsInitializing
        {
            get
            {
                return this._isInitializing;
            }

            set
            {
                this._isInitializing = value;
                this.OnPropertyChanged("IsInitializing");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this
        /// <see cref="WirelessChargingPlateViewModel"/> is selecting
        /// notifier application UI.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if selecting notifier application UI;
        /// otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectingNotifierApplication
        {
            get
            {
                return this._isSelectingNotifierApplication;
            }

            set
            {
                this._isSelectingNotifierApplication = value;
                this.OnPropertyChanged("IsSelectingNotifierApplication");
            }
        }

        /// <summary>
        /// Gets or sets the overview control view model.
        /// </summary>
        /// <value>The overview control view model.</value>
        public OverviewControlViewModel OverviewControlViewModel
        {
            get
            {
                return this._overviewControlViewModel;
            }

            set
            {
                this._overviewControlViewModel = value;
                this.OnPropertyChanged("OverviewControlViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the settings control view model.
        /// </summary>
        /// <value>The settings control view model.</value>
        public SettingsControlViewModel SettingsControlViewModel
        {
            get
            {
                return this._settingsControlViewModel;
            }

            set
            {
                this._settingsControlViewModel = value;
                this.OnPropertyChanged("SettingsControlViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the notification picker view model.
        /// </summary>
        /// <value>The notification picker view model.</value>
        public NotificationPickerViewModel NotificationPickerViewModel
        {
            get
            {
                return this._notificationPickerViewModel;
            }

            set
            {
                this._notificationPickerViewModel = value;
                this.OnPropertyChanged("NotificationPickerViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string DeviceName
        {
            get
            {
                return this._deviceName;
            }

            set
            {
                this._deviceName = value;
                this.OnPropertyChanged("DeviceName");
            }
        }

        /// <summary>
        /// Disposes the allocated resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleans up the managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">Flag indicating dispose state of the object.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The handler is removed before the model is disposed, so nothing the model raises
            // while shutting down reaches this class. The model is disposed before the child view
            // models, which then only unsubscribe from it.
            if (disposing)
            {
                if (this._model != null)
                {
                    this._model.PropertyChanged -= OnModelPropertyChanged;
                    this._model.Dispose();
                    // The event handler checks for null because the model reference is dropped
                    // here.
                    this._model = null;
                }

                if (this.SettingsControlViewModel != null)
                {
                    this.SettingsControlViewModel.Dispose();
                    // Clearing through the property raises PropertyChanged, so bindings see null.
                    this.SettingsControlViewModel = null;
                }

                if (this.OverviewControlViewModel != null)
                {
                    this.OverviewControlViewModel.Dispose();
                    this.OverviewControlViewModel = null;
                }

                if (this.NotificationPickerViewModel != null)
                {
                    this.NotificationPickerViewModel.Dispose();
                    this.NotificationPickerViewModel = null;
                }
            }
        }

        /// <summary>
        /// Initializes the specified model.
        /// </summary>        
        internal void Initialize()
        {
            // OverviewControlViewModel and SettingsControlViewModel must be assigned before this
            // runs; this method does not create them.
            this.IsSelectingNotifierApplication = false;
            this._overviewControlViewModel.Initialize();
            this._settingsControlViewModel.Initialize();
        }

        /// <summary>
        /// Selects the notifier application.
        /// </summary>
        /// <param name="index">The notification index.</param>
        public void SelectNotifierApplication(int index, string guid)
        {
            // NotificationPickerViewModel must already be assigned. index and guid are passed to
            // the picker unchanged.
            this.IsSelectingNotifierApplication = true;

            // The handler is set before the picker's Initialize is called, so a selection
            // completed during that call is still seen. It clears itself so that it runs once per
            // selection.
            this.NotificationPickerViewModel.SelectionComplete = () =>
                {
                    this.IsSelectingNotifierApplication = false;
                    //register for selection complete action only once.
                    this.NotificationPickerViewModel.SelectionComplete = null;
                    this.NotificationPickerViewModel.Dispose();
                };

            this.NotificationPickerViewModel.Initialize(index, guid);
        }

        /// <summary>
        /// Selects the notifier application canceled.
        /// </summary>
        public void SelectNotifierApplicationCanceled()
        {
            // Mirrors the completion handler. The handler is dropped so this class no longer
            // reacts to a later completion, then the picker is disposed.
            this.IsSelectingNotifierApplication = false;
            //register for selection complete action only once.
            this.NotificationPickerViewModel.SelectionComplete = null;
            this.NotificationPickerViewModel.Dispose();
        }
    }
}
