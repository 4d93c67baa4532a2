// Stand-in for Windows.Networking.Proximity.PeerFinder: with AlternateIdentities["Bluetooth:Paired"] set, lists the
// paired accessories of the simulated set (stubs/Accessories); fails as the phone does when the radio is off.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stubs.Accessories;
using Windows.Foundation;

namespace Windows.Networking.Proximity
{
    public static class PeerFinder
    {
        private static readonly IDictionary<string, string> alternateIdentities = new Dictionary<string, string>();

        public static IDictionary<string, string> AlternateIdentities
        {
            get { return alternateIdentities; }
        }

        public static PeerDiscoveryTypes SupportedDiscoveryTypes
        {
            get { return PeerDiscoveryTypes.Browse; }
        }

        public static void Start()
        {
        }

        public static void Stop()
        {
        }

        public static IAsyncOperation<IReadOnlyList<PeerInformation>> FindAllPeersAsync()
        {
            if (!AccessoryWorld.RadioOn)
            {
                // The phone reports a turned-off radio as this HRESULT (0x8007048F).
                var error = new Exception("Bluetooth is turned off");
                error.HResult = unchecked((int)0x8007048F);
                return Task.FromException<IReadOnlyList<PeerInformation>>(error).AsAsyncOperation();
            }
            IReadOnlyList<PeerInformation> list = new List<PeerInformation>();
            if (alternateIdentities.ContainsKey("Bluetooth:Paired"))
            {
                list = AccessoryWorld.Accessories.Where(a => a.Paired)
                    .Select(a => new PeerInformation(a.Name, new HostName("(" + a.Address + ")", HostNameType.Bluetooth)))
                    .ToList();
            }
            return Task.FromResult(list).AsAsyncOperation();
        }
    }
}
