/*
 * Tracks one Bluetooth connection attempt at a time and reports how it ends through a callback.
 * Connect reads the device's Bluetooth address through a GearAccessory wrapper and asks the
 * Bluetooth service to connect. It then sets Status to Connecting and listens to the device's
 * PropertyChanged. When the device's Status leaves Available while Status is still Connecting, the
 * handler stops listening, resets Status to None and calls the callback with Success if the device
 * reports Connected, or Fail otherwise. SetCallback must be called before Connect, or the outcome
 * is dropped.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    using System;
    using System.ComponentModel;
    using Nokia_DeviceHub_AppRpcServer;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using Nokia.DeviceHub.Common;

    public class BluetoothConnectionHelper : IBluetoothConnection, IDisposable
    {
        private ILogger logger;
        /// <summary>
        /// Device whose connection attempt is in progress; null when idle. While it is non-null,
        /// Connect returns false for any device.
        /// </summary>
        private Models.IDevice activeDevice;
        /// <summary>
        /// True while ActiveDevicePropertyChanged is attached to activeDevice, so Subscribe and
        /// Unsubscribe know whether there is a handler to remove.
        /// </summary>
        private bool activeSubscribed;
        private ConnectionStateType connectionStatus;
        private IDeviceHubBluetoothService bluetoothService;
        /// <summary>
        /// Receiver of Finished; while null, outcomes are silently dropped by Callback.
        /// </summary>
        private IDeviceConnectionCallback callback;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="logger"></param>
        public BluetoothConnectionHelper(IDeviceHubBluetoothService service, ILogger logger)
        {
            this.logger = logger;

            this.bluetoothService = service;
            this.connectionStatus = ConnectionStateType.None;

            this.activeDevice = null;
            this.activeSubscribed = false;
        }

        /// <summary>
        /// Gets the connected device
        /// </summary>
        public Models.IDevice ConnectingDevice
        {
            get { return activeDevice; }
        }

        /// <summary>
        /// Gets or sets the state of the connection.
        /// </summary>
        public ConnectionStateType Status
        {
            get { return this.connectionStatus; }
            set
            {
                // Assigns only when the value differs; no change notification is raised either
                // way.
                if (connectionStatus != value)
                {
                    connectionStatus = value;
                }
            }
        }

        /// <summary>
        /// Set callback
        /// </summary>
        /// <param name="callback"></param>
        public void SetCallback(IDeviceConnectionCallback callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Connect device if not yet connected or in pairing/connecting state...
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public bool Connect(Models.IDevice device)
        {
            if (activeDevice != null)
            {
                // prevent trying to connect new device while connecting active device is in progress...
                return false;
            }

            // A missing Bluetooth capability or a blank address fails here without contacting the
            // service.
            GearAccessory access = new GearAccessory(device);
            if (access.BluetoothCapability == null || string.IsNullOrWhiteSpace(access.GetBluetoothAddress()))
            {
                return false;
            }
            else if (bluetoothService.ConnectDevice(access.GetBluetoothAddress()) != ServiceDefinitions.SUCCESS)
            {
                // Any service result other than SUCCESS counts as failure, and nothing is
                // subscribed, so activeDevice stays null.
                return false;
            }

            // Set before subscribing because the property handler only reports an outcome while
            // Status is Connecting.
            this.Status = ConnectionStateType.Connecting;

            Subscribe(device);

            return true;
        }

        /// <summary>
        /// Disconnect device...
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public bool Disconnect(Models.IDevice device)
        {
            // Validates the address like Connect, but doesn't change activeDevice, Status or the
            // subscription.
            GearAccessory access = new GearAccessory(device);
            if (access.BluetoothCapability == null || string.IsNullOrWhiteSpace(access.GetBluetoothAddress()))
            {
                return false;
            }
            else if (bluetoothService.DisconnectDevice(access.GetBluetoothAddress()) != ServiceDefinitions.SUCCESS)
            {
                return false;
            }

            return true;
        }

        #region IDisposable

        /// <summary>
        /// Dispose  
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose  
        /// </summary>
        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                try
                {
                    // With both references null, Callback does nothing from now on; the
                    // subscription to activeDevice is left in place.
                    this.bluetoothService = null;
                    this.callback = null;
                }
                catch
                {
                    // ignored
                }
            }
        }

        #endregion IDisposable

        /// <summary>
        ///   Property change in connecting device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveDevicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            // Only Status changes matter; every other property name is ignored.
            if (propertyName == "Status")
            {
                // Exceptions from tracing, unsubscribing or the callback are swallowed so they
                // don't reach whoever raised PropertyChanged.
                try
                {
                    Models.IDevice dev = sender as Models.IDevice;

                    if (dev != null)
                    {
                        Tracer.Trace("Device status changed " + dev.FriendlyName + " " + dev.Status);

                        // Overall device status when any capability changes 
                        if (dev.Status != Models.AvailabilityStatusType.Available && this.Status == ConnectionStateType.Connecting)
                        {
                            // Example: Status Connecting and the device moves from Available to
                            // Connected gives Success; a move to any other non-Available state
                            // gives Fail.
                            Tracer.Trace("Connecting finished " + dev.FriendlyName);
                            // dev is normally activeDevice, so this clears activeDevice and lets
                            // the next Connect proceed.
                            Unsubscribe(dev);
                            // Reset before the callback, so a callback that calls Connect again
                            // finds the helper idle.
                            this.Status = ConnectionStateType.None;
                            if (dev.Status == Models.AvailabilityStatusType.Connected)
                            {
                                Callback(ConnectionStatusType.Success, dev);
                            }
                            else
                            {
                                Callback(ConnectionStatusType.Fail, dev);
                            }
                        }
                    }
                }
                catch
                {
                    // ignores
                }
            }
        }

        /// <summary>
        /// Send connection callback...
        /// </summary>
        /// <param name="status"></param>
        /// <param name="device"></param>
        private void Callback(ConnectionStatusType status, Models.IDevice device)
        {
            // A null callback means the outcome is not delivered anywhere.
            if (callback != null)
            {
                callback.Finished(status, device);
            }
        }

        /// <summary>
        /// Subscribe device
        /// </summary>
        /// <param name="device"></param>
        private void Subscribe(Models.IDevice device)
        {
            // Detaches the previous device first, so at most one PropertyChanged subscription is
            // held at a time.
            if (activeSubscribed)
            {
                Unsubscribe();
            }

            activeDevice = device;
            activeDevice.PropertyChanged += ActiveDevicePropertyChanged;
            activeSubscribed = true;

            Tracer.Trace("Subscribed device " + device.FriendlyName);
        }

        /// <summary>
        /// Unsubscribe device...
        /// </summary>
        /// <param name="device"></param>
        private void Unsubscribe(Models.IDevice device)
        {
            // Null is ignored. For the active device, the parameterless overload also clears
            // activeDevice and the flag. For any other device, only this handler is detached.
            if (device != null)
            {
                if (activeDevice == device)
                {
                    Unsubscribe();
                }
                else
                {
                    device.PropertyChanged -= ActiveDevicePropertyChanged;

                    Tracer.Trace("Unsubscribed device " + device.FriendlyName);
                }
            }
        }

        /// <summary>
        /// Unsubscribe device...
        /// </summary>
        private void Unsubscribe()
        {
            // The flag and null check skip the detach when nothing is attached; both fields are
            // reset in every case.
            if (activeSubscribed && activeDevice != null)
            {
                activeDevice.PropertyChanged -= ActiveDevicePropertyChanged;

                Tracer.Trace("Unsubscribed active " + activeDevice.FriendlyName);
            }

            activeDevice = null;
            activeSubscribed = false;
        }
    }
}
