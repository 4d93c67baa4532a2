namespace Nokia.Utilities.Network
{
    using System.Threading.Tasks;

    /// <summary>
    /// Network connection types.
    /// </summary>
    public enum NetworkConnectionType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// PassThrough
        /// </summary>
        PassThrough = 1,

        /// <summary>
        /// Cellular
        /// </summary>
        Cellular = 2,

        /// <summary>
        /// WiFi
        /// </summary>
        Wifi = 3,
    }

    /// <summary>
    /// Delegate to return the new NetworkConnectionType.
    /// </summary>
    /// <param name="networkConnectionType">The new NetworkConnectionType</param>
    public delegate void NetworkConnectionTypeDelegate(NetworkConnectionType networkConnectionType);

    /// <summary>
    /// Wrapper for is network available in phone
    /// </summary>
    public interface IDeviceNetworkInformation
    {
        /// <summary>
        /// Triggered when the network connection changes
        /// </summary>
        event NetworkConnectionTypeDelegate NetworkConnectionTypeChanged;

        /// <summary>
        /// Gets the mobile operator of the network.
        /// </summary>
        string CellularMobileOperator { get; }

        /// <summary>
        /// Gets a value indicating whether cellular data access is enabled in the phone's settings.
        /// </summary>
        bool IsCellularDataEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether cellular data roaming is enabled.
        /// </summary>
        bool IsCellularDataRoamingEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether a data connection is available.
        /// </summary>
        bool IsNetworkAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether WiFi is enabled on the phone.
        /// </summary>
        bool IsWiFiEnabled { get; }

        /// <summary>
        /// Gets the type of network connection currently being used.
        /// </summary>
        NetworkConnectionType NetworkConnectionType { get; }

        /// <summary>
        /// Perform an operation when online with else when offline operation
        /// Warning: May have async operation, do not use for important
        /// parts in order to process the results
        /// </summary>
        /// <param name="whenOnline">What to do when online</param>
        /// <param name="whenOffline">What to do when offline</param>
        void PerformOnlineOperation(VoidDelegate whenOnline = null, VoidDelegate whenOffline = null);

        /// <summary>
        /// Perform an operation when online with else when offline operation
        /// </summary>
        /// <param name="whenOnline">What to do when online</param>
        /// <param name="whenOffline">What to do when offline</param>
        /// <returns>Task to await</returns>
        Task PerformOnlineOperationAsync(System.Func<Task> whenOnline = null, System.Func<Task> whenOffline = null);
    }
}
