namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Discovery round finished event data
    /// </summary>
    public class DiscoveryRoundFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryRoundFinishedEventArgs" /> class
        /// </summary>
        /// <param name="discoveryIndex">discoveryIndex</param>
        public DiscoveryRoundFinishedEventArgs(int discoveryIndex)
        {
            // The index is passed through unchecked and cannot change after construction.
            this.DiscoveryIndex = discoveryIndex;
        }

        /// <summary>
        /// Gets or sets the discoveryIndex
        /// </summary>
        public int DiscoveryIndex { get; private set; }
    }
}
