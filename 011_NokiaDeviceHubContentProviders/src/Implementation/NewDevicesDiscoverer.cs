/*
 * Wraps an IDeviceDiscovery and re-raises its events with itself as the sender. Each discovered
 * device is first given a MAC address by ARP resolution on a background task. It is then passed to
 * the device updater on the dispatcher. DeviceDiscovered fires for every device, and
 * NewDeviceDiscovered fires as well when the updater reports the device as new. Property-change
 * and round-finished events are forwarded on thread-pool tasks, so subscribers run off the
 * discoverer's thread and no ordering between them is kept. Control calls pass straight through to
 * the wrapped discoverer.
 */
using System;
using System.Threading.Tasks;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Service.Updater;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class NewDevicesDiscoverer : INewDeviceDiscoverer
    {
        private IDeviceDiscovery discoverer;
        private IDeviceUpdater deviceUpdater;
        private IARPResolver myARPResolver;
        private ISmartDispatcher dispatcher;

        public NewDevicesDiscoverer(ISmartDispatcher inDispatcher, IDeviceDiscovery inDiscoverer, IDeviceUpdater inDeviceUpdater, IARPResolver inARPResolver)
        {
            dispatcher = inDispatcher;
            deviceUpdater = inDeviceUpdater;
            discoverer = inDiscoverer;
            myARPResolver = inARPResolver;
            // Subscriptions are made here, so the discoverer passed in must not be null.
            discoverer.DeviceDiscovered += DiscovererDeviceDiscovered;
            discoverer.PropertyChanged += DiscovererPropertyChanged;
            discoverer.DiscoveryRoundFinished += DiscovererDiscoveryRoundFinished;

        }

        public event DeviceDiscoveredEventHandler NewDeviceDiscovered;
        public event DeviceDiscoveredEventHandler DeviceDiscovered;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public event DiscoveryRoundFinishedEventHandler DiscoveryRoundFinished;

        public bool IsDiscovering
        {
            // The null check lets this report false after Dispose has cleared the discoverer.
            get { return discoverer != null && discoverer.IsDiscovering; }
        }

        public void SetDiscoverySpeed(DiscoverySpeed speed)
        {
            discoverer.SetDiscoverySpeed(speed);
        }

        public void Discover()
        {
            discoverer.Discover();
        }

        public void Reset()
        {
            discoverer.Reset();
        }

        public void Stop()
        {
            discoverer.Stop();
        }

        public void DiscovererDiscoveryRoundFinished(object sender, DiscoveryRoundFinishedEventArgs e)
        {
            // The event is raised on a new task, so the discoverer's thread does not wait for the
            // handlers.
            Task.Factory.StartNew(() =>
            {
                if (DiscoveryRoundFinished != null)
                {
                    DiscoveryRoundFinished(this, e);
                }
            });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Clearing the field makes a second Dispose call do nothing.
            if (disposing && discoverer != null)
            {
                discoverer.Dispose();
                discoverer = null;
            }
        }
        

        private void DiscovererPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, e);
                }
            });
        }

        private void DiscovererDeviceDiscovered(object sender, DeviceDiscoveredEventArgs e)
        {
            // ARP resolution can take time, so it runs on a task. The update is queued on the
            // dispatcher only after the MAC address has been written, so the updater sees the
            // mac-address property.
            Task.Factory.StartNew(() =>
            {            
                //Try to resolve the MAC address from the IPv4 address of the discovered device.
                ResolveDevice(e.Device);
                //Send update request to model.
                dispatcher.BeginInvoke(() => UpdateDevicesList(e));
            });
        }

        private void UpdateDevicesList(DeviceDiscoveredEventArgs e)
        {
            // The updater's result decides whether the second, new-device event is raised.
            var result = deviceUpdater.UpdateDevices(e.Device);

            if (DeviceDiscovered != null)
            {
                DeviceDiscovered(this, e);
            }

            // A new device raises both events: DeviceDiscovered first, then NewDeviceDiscovered
            // with the same arguments.
            if (result == UpdateDeviceResult.DeviceIsNew && NewDeviceDiscovered != null)
            {
                // If it is new device, send it again.
                NewDeviceDiscovered(this, e);
            }
        }

        private void ResolveDevice(Nokia.DeviceHub.Models.IDevice dev)
        {
            string ipAddress = string.Empty;

            // Only the first capability that has an "ip-address" property is resolved, and its
            // "mac-address" entry is overwritten. A device with no such property passes on
            // unchanged.
            foreach (var cap in dev.Capabilities)
            {
                if (cap.Properties.TryGetValue("ip-address", out ipAddress))
                {
                    cap.Properties["mac-address"] = myARPResolver.Resolve(ipAddress);
                    break;
                }
            }
        }
    }
}
