/*
 * Builds a DeviceHubService from concrete helpers and hands one RPC client to the pairing,
 * discovery, connection and BLE helpers and to the service itself. The one-argument overload
 * supplies a default peer finder and delegates to the full overload.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Service.Implementation;
using Nokia_DeviceHub_ServiceWinPRT;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Device hub service factory
    /// </summary>
    public class Factory
    {
        /// <summary>
        /// Build Device hub service
        /// </summary>
        /// <param name="peerFinder">peerFinder</param>
        /// <param name="appState">appState</param>
        public DeviceHubService BuildService(IPeerFinder peerFinder, IAppState appState)
        {
            // Fetched once per build and passed to every helper, so they all talk through the same
            // client instance.
            DeviceHubRpcClient rpcClient = DeviceHubRpcClient.FactoryGetInstance();

            return new DeviceHubService(new ServiceSettings(),
                                        new DeviceRegistryHelper(new RegistryManager()),
                                        new PropertyValidator(),
                                        new LastFoundAtPropParser(),
                                        new PairingHelper(rpcClient),
                                        new BluetoothDeviceDiscovery(rpcClient),
                                        peerFinder,
                                        new BluetoothConnectionHelper(rpcClient, new DevNullLogger()),
                                        new MyrskyBLEOperation(rpcClient, appState),
                                        rpcClient,
                                        appState);
        }

        /// <summary>
        /// Creates a new DHPeerFinder on each call.
        /// </summary>
        public DeviceHubService BuildService(IAppState appState)
        {
            return this.BuildService(new DHPeerFinder(), appState);
        }
    }
}
