/*
 * Writes availability changes onto the matching device capability. UpdateDeviceCapability receives
 * an endpoint reference and a status, and hands the work to the dispatcher. There, under the lock
 * on Devices.SyncRoot, the first device owning a capability with that endpoint gets that
 * capability's status set, and its device status is then refreshed. Start and Stop only defer to
 * the base class.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Models;
using System;
using System.Linq;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class MyDevicesAvailabilityMonitor : DeviceAvailabilityMonitor
    {
        public MyDevicesAvailabilityMonitor(ILogger inLogger, ISmartDispatcher inDispatcher, IListTracker inListTracker, Nokia.DeviceHub.Utils.IObjectTracker inObjectTracker)
            : base(inLogger, inDispatcher, inListTracker, inObjectTracker)
        {
        }

        public override void Start()
        {
            base.Start();
        }

        public override void Stop()
        {
            base.Stop();
        }

        protected override void UpdateDeviceCapability(string endpointReference, AvailabilityStatusType status)
        {
            Dispatcher.BeginInvoke(() =>
            {
                try
                {
                    // Holding SyncRoot keeps the lookup, the status write and the device refresh
                    // together against other code that locks the same root.
                    lock (Devices.SyncRoot)
                    {
                        // Only the first matching device is changed. If no device has a capability
                        // with this endpoint, the update is dropped without any trace.
                        IDevice device = (from d in Devices where d.Capabilities.Any(c => c.EndPointReference == endpointReference) select d).FirstOrDefault();

                        if (device != null)
                        {
                            // First cannot throw here, because the device was chosen for having
                            // such a capability. If several capabilities share the endpoint, only
                            // the first one changes.
                            ICapability capability = (from c in device.Capabilities where c.EndPointReference == endpointReference select c).First();
                            capability.Status = status;
                            UpdateDeviceStatus(device);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are traced by message only and not rethrown, so a failed update goes
                    // no further than the trace.
                    Tracer.Trace("MyDevicesAvailabilityMonitor: Exception: " + e.Message);
                }
            });
        }
    }
}
