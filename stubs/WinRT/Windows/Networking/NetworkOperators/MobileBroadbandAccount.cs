// Stand-in for Windows.Networking.NetworkOperators.MobileBroadbandAccount (Windows Runtime): the
// stand-in machine has no mobile broadband, so there are no accounts.
using System;
using System.Collections.Generic;

namespace Windows.Networking.NetworkOperators
{
    public sealed class MobileBroadbandAccount
    {
        private MobileBroadbandAccount()
        {
        }

        public static IReadOnlyList<string> AvailableNetworkAccountIds
        {
            get { return new string[0]; }
        }

        public MobileBroadbandDeviceInformation CurrentDeviceInformation { get; private set; }

        public static MobileBroadbandAccount CreateFromNetworkAccountId(string networkAccountId)
        {
            throw new ArgumentException("No mobile broadband account " + networkAccountId + " on this machine.", "networkAccountId");
        }
    }
}
