/*
 * Filters discovery events through a monitoring flag that Start and Stop toggle, and through the
 * presence of a Devices list. A finished discovery round passes its index to the list tracker. A
 * discovered device has each of its capabilities sent to UpdateDeviceCapability, except those the
 * object tracker reports as tracked by a backing object. Channel activity sends its endpoint
 * reference and availability status to UpdateDeviceCapability directly. That hook is empty and
 * virtual here, so discovered-device and channel events have an effect only when a subclass
 * overrides it.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using Discovery.Common;
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Utils;

    public class DeviceAvailabilityMonitor : IDeviceAvailabilityMonitor
    {
        private bool isMonitoring = false;

        private IObjectTracker objectTracker;

        /// <summary>
        /// Initializes a new instance of the DeviceAvailabilityMonitor class.
        /// Track the Discovery event to fill specific device list.
        /// </summary>
        /// <param name="inLogger">Device logger.</param>
        /// <param name="inDispatcher">Device dispatcher.</param>
        /// <param name="inListTracker">Device tracker.</param>
        /// <param name="inObjectTracker">Device junctions tracker for devices and backing objects</param>
        public DeviceAvailabilityMonitor(
            ILogger inLogger,
            ISmartDispatcher inDispatcher,
            IListTracker inListTracker,
            IObjectTracker inObjectTracker)
        {
            this.objectTracker = inObjectTracker;

            this.Logger = inLogger;
            this.Dispatcher = inDispatcher;
            this.ListTracker = inListTracker;
        }

        /// <summary>
        /// In the code shown, Devices is read only to check that it is not null, which arms the
        /// event handlers.
        /// </summary>
        public DeviceList Devices { get; set; }

        public bool IsMonitoring
        {
            get
            {
                return isMonitoring;
            }
        }

        protected ISmartDispatcher Dispatcher { get; set; }

        protected ILogger Logger { get; set; }

        protected IListTracker ListTracker { get; set; }

        /// <summary>
        /// Indicates that all is ready to track Discovery events.
        /// </summary>
        private bool IsReadyMonitoring
        {
            get
            {
                return isMonitoring && Devices != null;
            }
        }

        public virtual void Start()
        {
            isMonitoring = true;
        }

        public virtual void Stop()
        {
            isMonitoring = false;
        }

        public void DiscoveryRoundFinished(object sender, DiscoveryRoundFinishedEventArgs e)
        {
            // Events arriving before Start, after Stop, or while Devices is null are dropped, not
            // queued.
            if (IsReadyMonitoring && IsMonitoring)
            {
                this.ListTracker.UpdateList(e.DiscoveryIndex);
            }
        }

        public void DeviceDiscovered(object sender, DeviceDiscoveredEventArgs e)
        {
            if (IsReadyMonitoring && IsMonitoring)
            {
                DeviceChanged(e.Device);
            }
        }

        public void ChannelActivity(object sender, ChannelActivityEventArgs e)
        {
            if (IsReadyMonitoring && IsMonitoring)
            {
                UpdateDeviceCapability(e.EndPointReference, e.AvailabilityStatus);
            }
        }

        protected void UpdateDeviceStatus(Nokia.DeviceHub.Models.IDevice device)
        {
            device.UpdateStatus();
        }

        protected virtual void UpdateDeviceCapability(string endpointReference, Models.AvailabilityStatusType status)
        {
        }

        protected void DeviceChanged(Nokia.DeviceHub.Models.IDevice device)
        {
            // The lock is held on the capabilities collection for the whole loop. Code that locks
            // the same collection cannot change it mid-enumeration.
            lock (device.Capabilities)
            {
                foreach (var capa in device.Capabilities)
                {
                    UpdateStatus(capa);
                }
            }
        }

        private void UpdateStatus(Nokia.DeviceHub.Models.ICapability capa)
        {
            // A capability tracked by a backing object is skipped, so only untracked ones reach
            // the hook with their own endpoint reference and status.
            if (!objectTracker.IsTrackedByBackingObject(capa))
            {
                this.UpdateDeviceCapability(capa.EndPointReference, capa.Status);
            }
        }
    }
}
