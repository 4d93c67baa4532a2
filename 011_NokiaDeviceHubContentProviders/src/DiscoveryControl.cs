/*
 * Keeps device discovery and channel listening in step with the Bluetooth radio and the Wi-Fi
 * connection. The constructor subscribes to radio-state, network-status and discovery-round
 * events, so later changes in either radio turn the matching discoverer groups on or off without
 * further calls. Continuous discoverers follow Bluetooth, and periodic discoverers follow Wi-Fi.
 * UserActivity starts a discovery pass and, when Wi-Fi is connected, the channel listener. Stop
 * halts only the discoverer; the channel listener and the event subscriptions stay in place.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    using Nokia.DeviceHub.Service;
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Discovery.Bluetooth;
    using Nokia.DeviceHub.Discovery.Common;
    using Nokia.DeviceHub.Utils;

    /// <summary>
    /// Use activity controlling class
    /// </summary>
    public class DiscoveryControl : IDiscoveryControl
    {
        IDetailedControlDiscoverer discoverer;
        Nokia.DeviceHub.Service.IDeviceHubBluetoothService bluetoothService;
        private IChannelListener channelListener;
        INetworkMonitor networkMonitor;
        private Nokia.DeviceHub.Common.ILogger logger;

        /// <summary>
        /// User class instantiation constructor
        /// </summary>
        /// <param name="inDiscoverer">Discoverer class</param>
        /// <param name="inBluetoothService">Bluetooth service</param>
        /// <param name="inChannelListener">Channel listener instance</param>
        /// <param name="inNetworkMonitor">Network monitor instance</param>
        /// <param name="inLogger">The logger instance</param>
        public DiscoveryControl(IDetailedControlDiscoverer inDiscoverer, Nokia.DeviceHub.Service.IDeviceHubBluetoothService inBluetoothService, Nokia.DeviceHub.Discovery.Common.IChannelListener inChannelListener, INetworkMonitor inNetworkMonitor, Nokia.DeviceHub.Common.ILogger inLogger)
        {
            this.bluetoothService = inBluetoothService;
            this.logger = inLogger;
            channelListener = inChannelListener;
            discoverer = inDiscoverer;
            this.networkMonitor = inNetworkMonitor;
            // These subscriptions are made once here, so every later state change of Bluetooth,
            // network or discovery rounds is handled for the life of this object.
            bluetoothService.BluetoothRadioStateChangedEvent += BluetoothRadioStateChangedEvent;
            networkMonitor.NetworkStatusChanged += NetworkStatusChanged;
            discoverer.DiscoveryRoundFinished += DiscoveryRoundFinished;
        }

        /// <summary>
        /// Stop using the service
        /// </summary>
        public void Stop()
        {
            if (discoverer.IsDiscovering)
            {
                discoverer.Stop();
            }
        }

        /// <summary>
        /// Notify service that the user is using the application
        /// </summary>
        public void UserActivity()
        {
            // Discovery runs when at least one transport is usable; for example, with Bluetooth on
            // and Wi-Fi disconnected it calls Discover(true, false).
            if (this.IsWiFiEnabledAndConnected() || this.IsBluetoothEnabled())
            {
                this.logger.Info("User activity enabled discovering");
                discoverer.Discover(this.IsBluetoothEnabled(), this.IsWiFiEnabledAndConnected());
            }

            // The IsListening check keeps a running listener from being started a second time.
            if (!channelListener.IsListening && this.IsWiFiEnabledAndConnected())
            {
                this.logger.Info("User activity enabled channel listening");
                channelListener.Start();
            }
        }

        private void DiscoveryRoundFinished(object sender, DiscoveryRoundFinishedEventArgs e)
        {
            // A finished round with Wi-Fi down turns the periodic discoverers off, so they do not
            // start another round without a connection.
            if (!this.IsWiFiEnabledAndConnected())
            {
                this.logger.Info(string.Format("Wifi discovery stopped by Wifi status: Connected:{0}", this.networkMonitor.IsWiFiConnected));
                discoverer.EnablePeriodicDiscoverers(false);
            }
        }

        private void NetworkStatusChanged(object sender, NetworkStatusChangedEventArgs e)
        {
            // The current Wi-Fi state is passed through directly, so periodic discoverers are
            // switched on when Wi-Fi connects and off when it drops.
            discoverer.EnablePeriodicDiscoverers(this.IsWiFiEnabledAndConnected());

            if (!channelListener.IsListening && this.IsWiFiEnabledAndConnected())
            {
                this.logger.Info(string.Format("Channel listeners starting by network status change: Connected:{0}", this.networkMonitor.IsWiFiConnected));
                channelListener.Start();
            }
        }

        private void BluetoothRadioStateChangedEvent(object sender, BluetoothRadioStateChangedEventArgs e)
        {
            // Continuous discoverers track the Bluetooth state both ways, including off while the
            // radio is still changing.
            discoverer.EnableContinuousDiscoverers(this.IsBluetoothEnabled());
        }

        private bool IsBluetoothEnabled()
        {
            // Bluetooth counts as usable only when it is on and not in the middle of a state
            // change; while it is switching, this returns false.
            return this.bluetoothService.IsBluetoothEnabled
                && !this.bluetoothService.IsBluetoothChanging;
        }

        private bool IsWiFiEnabledAndConnected()
        {
            // Only the connection state is checked, so a Wi-Fi radio that is on but not connected
            // counts as unavailable.
            return this.networkMonitor.IsWiFiConnected;
        }
    }
}
