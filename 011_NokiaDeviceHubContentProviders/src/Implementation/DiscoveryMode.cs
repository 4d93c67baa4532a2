namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Base class for discovery set-ups.
    /// </summary>
    public abstract class DiscoveryMode
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inDiscoveryInterval">Idle time between actively discovering new devices</param>
        public DiscoveryMode(int inDiscoveryInterval)
        {
            this.DiscoveryInterval = inDiscoveryInterval;
        }

        public abstract DiscoverySpeed DiscoverySpeed { get; }

        protected int DiscoveryInterval { get; private set; }

        /// <summary>
        /// Returns the delay before the next discovery for the given call count. The caller must
        /// handle units and scheduling.
        /// </summary>
        public abstract int GetDiscoveryDelay(bool lastDiscoverer, int discoveryCount);
    }
}
