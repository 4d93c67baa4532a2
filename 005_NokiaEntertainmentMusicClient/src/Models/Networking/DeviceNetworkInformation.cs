/*
 * Keeps a snapshot of the device's internet connection state, read from the WinRT connection
 * profile, and raises IsNetworkAvailableChanged when availability flips. The constructor
 * subscribes to NetworkInformation.NetworkStatusChanged and then calls Build, and each later
 * status change calls Build again to recompute every property from the current profile. Only
 * IsNetworkAvailable raises the event; the other properties are overwritten silently. The operator
 * name and the roaming flag are always set to empty and false.
 */
namespace Nokia.Entertainment.Music.Client.Models.Networking
{
    using System;
    using Windows.Networking.Connectivity;

    /// <summary>
    ///   Implements an abstraction over the WinRT networking APIs.
    /// </summary>
    public sealed class DeviceNetworkInformation : IDeviceNetworkInformation
    {
        #region Fields

        /// <summary>
        /// Starts false, and no handler can be attached before the constructor's Build runs, so
        /// construction itself never raises the event.
        /// </summary>
        private bool _isNetworkAvailable;
        private Action<bool> _networkAvailableChangedHandler;

        #endregion Fields

        #region Constructors

        public DeviceNetworkInformation()
        {
            NetworkInformation.NetworkStatusChanged += OnNetworkStatusChanged;
            Build();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// The custom accessors update the handler field with a compare-and-swap loop, so
        /// subscribes and unsubscribes running at the same time on different threads do not lose
        /// each other's changes.
        /// </summary>
        public event Action<bool> IsNetworkAvailableChanged
        {
            add
            {
                Action<bool> previousHandler;
                Action<bool> currentHandler = _networkAvailableChangedHandler;
                do
                {
                    previousHandler = currentHandler;
                    Action<bool> newHandler = (Action<bool>)Delegate.Combine(previousHandler, value);
                    // CompareExchange stores the combined delegate only if the field still holds
                    // the delegate it was built from; otherwise it returns the newer value, and
                    // the loop retries with it.
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref _networkAvailableChangedHandler, newHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            remove
            {
                Action<bool> previousHandler;
                Action<bool> currentHandler = _networkAvailableChangedHandler;
                do
                {
                    previousHandler = currentHandler;
                    // Delegate.Remove returns null once the last handler is removed, which leaves
                    // the field null and stops notifications.
                    Action<bool> newHandler = (Action<bool>)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref _networkAvailableChangedHandler, newHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        #endregion Events

        #region Properties

        private static bool IsConnectedTo3G
        {
            get
            {
                var interfaceType = NetworkInformation.GetInternetConnectionProfile().NetworkAdapter.IanaInterfaceType;
                // True only for the two IANA interface types 243 and 244; any other adapter type
                // reads as not cellular.
                return interfaceType == 243 || interfaceType == 244;
            }
        }

        public bool IsCellularDataRoamingEnabled { get; private set; }

        public string CellularMobileOperator { get; private set; }

        public bool IsCellularDataEnabled { get; private set; }

        public bool IsNetworkAvailable
        {
            get
            {
                return _isNetworkAvailable;
            }
            private set
            {
                // The handler runs only on an actual change, synchronously on whatever thread
                // called Build, which after construction is the thread raising
                // NetworkStatusChanged.
                if (value != _isNetworkAvailable)
                {
                    _isNetworkAvailable = value;
                    if (_networkAvailableChangedHandler != null)
                    {
                        _networkAvailableChangedHandler(_isNetworkAvailable);
                    }
                }
            }
        }

        public bool IsWiFiEnabled { get; private set; }

        public NetworkConnectionType NetworkConnectionType { get; private set; }

        #endregion Properties

        #region Methods

        private void Build()
        {
            var connection = NetworkInformation.GetInternetConnectionProfile();
            // Without an internet connection profile there is nothing to inspect, so every flag is
            // reset and the connection type becomes Unknown.
            if (connection == null)
            {
                CellularMobileOperator = string.Empty;
                IsCellularDataEnabled = false;
                IsCellularDataRoamingEnabled = false;
                IsNetworkAvailable = false;
                IsWiFiEnabled = false;
                NetworkConnectionType = NetworkConnectionType.Unknown;
            }
            else
            {
                CellularMobileOperator = string.Empty;
                IsCellularDataEnabled = IsConnectedTo3G;
                IsCellularDataRoamingEnabled = false;
                var level = connection.GetNetworkConnectivityLevel();
                // Only the two internet access levels, constrained and full, count as available;
                // None and LocalAccess do not.
                IsNetworkAvailable = !(level == NetworkConnectivityLevel.None || level == NetworkConnectivityLevel.LocalAccess);
                // Wi-Fi is reported as enabled whenever the network is available, even when the
                // connection type below comes out as Cellular.
                IsWiFiEnabled = IsNetworkAvailable;
                if (IsNetworkAvailable)
                {
                    // For example, an available connection on adapter type 243 is reported as
                    // Cellular, while one on any other adapter type is reported as Wifi.
                    NetworkConnectionType = IsCellularDataEnabled ? NetworkConnectionType.Cellular : NetworkConnectionType.Wifi;
                }
                else
                {
                    var noNetworkType = NetworkConnectionType.Unknown;
                    NetworkConnectionType = noNetworkType;
                    NetworkConnectionType = noNetworkType;
                }
            }
        }

        /// <summary>
        /// The sender is ignored, and each status change rebuilds the whole snapshot.
        /// </summary>
        private void OnNetworkStatusChanged(object sender)
        {
            Build();
        }

        #endregion Methods
    }
}
