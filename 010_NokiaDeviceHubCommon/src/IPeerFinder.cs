/*
 * Contract for peer discovery: search peers, check whether Bluetooth is on, stop, and read or
 * subscribe to the first observed radio state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Networking.Proximity;

namespace Nokia.DeviceHub.Common
{
    public interface IPeerFinder
    {
        event InitialBluetoothStateReceived InitialBluetoothStateEvent;

        bool InitialRadioState { get; }

        PeerDiscoveryTypes SupportedDiscoveryTypes { get; }

        Task<IReadOnlyList<IPeerInformation>> FindAllPeersAsync();
        Task<bool> IsBluetoothEnabled();

        void Stop();
    }
}
