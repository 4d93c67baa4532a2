/*
 * Turns Bluetooth service events into ServiceDevice records for a single IDeviceFoundCallback. The
 * constructor attaches four handlers. Device-state, signal-strength and advertising-data events
 * each become a ServiceDevice tagged with a ServiceType and are passed to DeviceFound. Radio-state
 * events only update BluetoothState. StartDiscovery stores the callback and starts scanning, and
 * ServiceStarted starts scanning again once a callback has been stored.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Models;
    using Nokia_DeviceHub_AppRpcServer;
    using System;

    public class BluetoothDeviceDiscovery : IBluetoothDeviceDiscovery, IDisposable
    {
        /// <summary>
        /// Service whose events feed this class; set to null by Dispose.
        /// </summary>
        private IDeviceHubBluetoothService client;
        /// <summary>
        /// Set by StartDiscovery and kept after StopDiscovery, so ServiceStarted can resume
        /// scanning with it.
        /// </summary>
        private IDeviceFoundCallback deviceFoundCB;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inClient"></param>
        public BluetoothDeviceDiscovery(IDeviceHubBluetoothService inClient)
        {
            client = inClient;
            // Handlers are attached at construction, so events can arrive before any callback is
            // set; such events are dropped.
            client.DeviceStateChangedEvent += new DeviceStateChangedEvent(this.ClientDeviceStateChanged);
            client.BluetoothRadioStateChangedEvent += new BluetoothRadioStateChangedEvent(this.ClientBluetoothRadioStateChangedEvent);
            client.AdvertisingDataChangedEvent += new AdvertisingDataChangedEvent(this.AdvertisingDataChanged);
            client.SignalStrengthChangedEvent += new SignalStrengthChangedEvent(this.SignalStrengthChanged);
        }

        public bool IsDiscovering
        {
            get
            {
                return client.IsDiscovering;
            }
        }

        public bool IsDiscoverable
        {
            get
            {
                return client.IsDiscoverable;
            }
        }

        /// <summary>
        /// Last radio state reported by the service; holds the enum default until the first radio
        /// event arrives.
        /// </summary>
        public RADIO_STATE BluetoothState
        {
            get;
            private set;
        }

        /// <summary>
        /// Service started => Start the discovering, if scanning was requested...
        /// </summary>
        public void ServiceStarted()
        {
            // A stored callback means scanning was requested earlier, so it is restarted once the
            // service is up.
            if (deviceFoundCB != null)
            {
                client.StartDiscovery();
            }
        }

        /// <summary>
        /// Start discovery
        /// </summary>
        /// <param name="inDeviceFoundCallback"></param>
        /// <returns></returns>
        public bool StartDiscovery(IDeviceFoundCallback inDeviceFoundCallback)
        {
            // When already discovering, the new callback is not stored; the earlier one keeps
            // receiving devices.
            if (this.IsDiscovering)
            {
                return true;
            }

            deviceFoundCB = inDeviceFoundCallback;

            client.StartDiscovery();

            // Returns the service's flag after the request, so false means scanning didn't begin.
            return this.IsDiscovering;
        }

        /// <summary>
        /// Stop discovery
        /// </summary>
        public void StopDiscovery()
        {
            // Leaves deviceFoundCB in place for a later ServiceStarted.
            client.StopDiscovery();
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                try
                {
                    // Scanning stops before the handlers are detached; any exception from these
                    // steps is swallowed by the catch.
                    client.StopDiscovery();

                    // Removing a freshly built delegate works because delegates with the same
                    // target and method compare equal.
                    client.DeviceStateChangedEvent -= new DeviceStateChangedEvent(this.ClientDeviceStateChanged);
                    client.BluetoothRadioStateChangedEvent -= new BluetoothRadioStateChangedEvent(this.ClientBluetoothRadioStateChangedEvent);
                    client.AdvertisingDataChangedEvent -= new AdvertisingDataChangedEvent(this.AdvertisingDataChanged);
                    client.SignalStrengthChangedEvent -= new SignalStrengthChangedEvent(this.SignalStrengthChanged);
                    client = null;
                    deviceFoundCB = null;
                }
                catch
                {
                    // ignored
                }
            }
        }

        #endregion IDisposable

        /// <summary>
        /// Device info found
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientDeviceStateChanged(object sender, DeviceStateChangedEventArgs e)
        {
            // Events without an address or a friendly name are skipped before any record is built.
            if (string.IsNullOrWhiteSpace(e.Address) || string.IsNullOrWhiteSpace(e.FriendlyName))
            {
                return;
            }

            // ServiceReportedState passes the service's state through unchanged.
            ServiceDevice device = new ServiceDevice()
            {
                Type = ServiceType.eClientDeviceStateChanged,
                Name = e.FriendlyName,
                BluetoothAddress = e.Address,
                ClassOfDevice = e.ClassOfDevice,
                ServiceReportedState = e.State
            };

            if (deviceFoundCB != null)
            {
                deviceFoundCB.DeviceFound(device);
            }
        }

        /// <summary>
        /// State changed...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientBluetoothRadioStateChangedEvent(object sender, BluetoothRadioStateChangedEventArgs e)
        {
            BluetoothState = e.State;
        }

        /// <summary>
        /// Signal strength change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SignalStrengthChanged(object sender, SignalStrengthChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(e.Address))
            {
                return;
            }

            // Only the type and the address are set on this record.
            ServiceDevice device = new ServiceDevice()
            {
                Type = ServiceType.eSignalStrengthChanged,
                BluetoothAddress = e.Address
            };

            if (deviceFoundCB != null)
            {
                deviceFoundCB.DeviceFound(device);
            }
        }

        /// <summary>
        /// Adv data change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvertisingDataChanged(object sender, AdvertisingDataChangedEventArgs e)
        {
            // Events with a blank address or a zero-length payload are dropped.
            if (string.IsNullOrWhiteSpace(e.Address) || e.DataLength == 0)
            {
                return;
            }

            ServiceDevice device = new ServiceDevice()
            {
                Type = ServiceType.eAdvertisingDataChanged,
                BluetoothAddress = e.Address,
                DataLength = e.DataLength,
                Data = new Byte[e.DataLength]
            };

            // Copies exactly DataLength bytes into a fresh array, so the record doesn't share the
            // event's buffer; e.Data must hold at least that many bytes. For example, DataLength 3
            // copies indices 0 to 2.
            int i;
            for (i = 0; i < e.DataLength; i++)
            {
                device.Data[i] = e.Data[i];
            }

            if (deviceFoundCB != null)
            {
                deviceFoundCB.DeviceFound(device);
            }
        }
    }
}
