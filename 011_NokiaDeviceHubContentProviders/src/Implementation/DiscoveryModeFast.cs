using Microsoft.Devices;
using System;
using System.Linq;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Immediate mode discovery set-up.
    /// </summary>
    public class DiscoveryModeFast : DiscoveryMode
    {
        /// <summary>
        /// Fast discovery delay lasts for up to 15s
        /// </summary>
        private int maximumDiscoveryDelay = 15000; // 15s
        private int discoveryDelayMultiplier = 1000; // 1s

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inDiscoveryInterval">"Normal" interval period. 
        /// Idle time between actively discovering new devices</param>
        public DiscoveryModeFast(int inDiscoveryInterval, int inMaximumDiscoveryDelay, int inDiscoveryDelayMultiplier)
            : base(inDiscoveryInterval)
        {
            this.maximumDiscoveryDelay = inMaximumDiscoveryDelay;
            this.discoveryDelayMultiplier = inDiscoveryDelayMultiplier;
        }

        public override DiscoverySpeed DiscoverySpeed { get { return DiscoverySpeed.HighSpeed; } }

        /// <summary>
        /// As last discoverer, the delay grows linearly and is capped at the maximum. For example,
        /// count 3 with multiplier 1000 gives 3000, and count 20 is capped at 15000. checked makes
        /// a multiplication overflow throw instead of wrapping.
        /// </summary>
        public override int GetDiscoveryDelay(bool lastDiscoverer, int discoveryCount)
        {
            int discoveryDelay = 0;

            if (lastDiscoverer)
            {
                // since this algorithm could go on for ever, let cap it at some point
                discoveryDelay = Math.Min(checked(discoveryCount * discoveryDelayMultiplier), maximumDiscoveryDelay);
            }
            else
            {
                discoveryDelay = DiscoveryInterval;
            }

            return discoveryDelay;
        }
    }
}
