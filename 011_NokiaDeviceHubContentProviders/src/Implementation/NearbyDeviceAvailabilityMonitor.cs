/*
 * Applies capability status changes to the nearby device list on the dispatcher thread. It finds
 * the device that owns the reported endpoint, sets that capability's status, has the base class
 * recompute the device status, and drops the device from the list once it is NOT_AVAILABLE. Start
 * and Stop add nothing to the base behaviour.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Utils;
using System.Linq;
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class NearbyDeviceAvailabilityMonitor : DeviceAvailabilityMonitor
    {
        public NearbyDeviceAvailabilityMonitor(ILogger logger, ISmartDispatcher dispatcher, IListTracker listTracker, IObjectTracker inObjectTracker)
            : base(logger, dispatcher, listTracker, inObjectTracker)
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
            // The change is queued rather than applied at once, so the caller returns before the
            // status is updated. Any exception is traced inside the queued work, because nothing
            // else would observe it on the dispatcher.
            Dispatcher.BeginInvoke(() =>
            {
                try
                {
                    lock (this.Devices.SyncRoot)
                    {
                        // An endpoint that no listed device owns is ignored. If several devices
                        // share the endpoint, only the first one is updated.
                        var device = Devices
                            .Where(d => d.Capabilities.Any(c => c.EndPointReference == endpointReference))
                            .FirstOrDefault();

                        if (device != null)
                        {
                            var capability = device.Capabilities
                                .Where(c => c.EndPointReference == endpointReference)
                                .First();

                            capability.Status = status;

                            // This runs after the capability status is set, so the NOT_AVAILABLE
                            // check below reads the device status as recomputed from that change.
                            UpdateDeviceStatus(device);

                            if (device.Status == AvailabilityStatusType.NOT_AVAILABLE && Devices.Contains(device))
                            {
                                Devices.RemoveItem(device);
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Tracer.Trace("NearbyDeviceAvailabilityMonitor: Exception: " + e.Message);
                }
            });
        }
    }
}
