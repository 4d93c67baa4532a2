using Microsoft.Devices;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Resource saving discovery set-up.
    /// </summary>
    public class DiscoveryModeSlow : DiscoveryMode
    {
        /// <summary>
        /// Number of how many discoveries we do rapidly (low latency) after startup/reset. 
        /// </summary>
        private int startupDiscoveryDuration;
        /// <summary>
        /// Startup latency period determines the latency between consecutive discoveries
        /// right after application startup/reset.
        /// </summary>
        private int startupDiscoveryDelay;
        /// <summary>
        /// Defines how long "background state" we run before decreasing discovery intervals.
        /// </summary>
        private int slowDiscoveryDelay;

        public DiscoveryModeSlow(int inDiscoveryInterval, int inSlowDiscoveryDelay,
            int inStartupDiscoveryDelay, int inStartupDiscoveryDuration)
            : base(inDiscoveryInterval)
        {
            this.startupDiscoveryDuration = inStartupDiscoveryDuration;
            this.slowDiscoveryDelay = inSlowDiscoveryDelay;
            this.startupDiscoveryDelay = inStartupDiscoveryDelay;
        }

        public override DiscoverySpeed DiscoverySpeed { get { return DiscoverySpeed.LowSpeed; } }

        public override int GetDiscoveryDelay(bool lastDiscoverer, int discoveryCount)
        {
            // For the first startupDiscoveryDuration calls (counts 0 to duration-1), the startup
            // delay is used. After that, the slow delay is used. When not the last discoverer, the
            // interval applies in both phases.
            if (discoveryCount < startupDiscoveryDuration)
            {
                return lastDiscoverer ? startupDiscoveryDelay : DiscoveryInterval;
            }

            return lastDiscoverer ? slowDiscoveryDelay : DiscoveryInterval;
        }
    }
}
