using System;
using System.Threading.Tasks;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.Factory;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Utils;
using Nokia_DeviceHub_ServiceWinPRT;

namespace Nokia.DeviceHub
{
    /// <summary>
    /// The app's content over the component factory: the services and managers the pages use, the device
    /// the user selected, and the loading the App drives through its lifecycle.
    /// LoadInitial brings up the service and the saved devices; LoadTheRest the network state, discovery,
    /// the availability monitors and the applications.
    /// </summary>
    public class ContentService : IDeviceRack, IContentLoader, IDisposable
    {
        private readonly IFactory factory;
        private bool disposed;

        public ContentService(IFactory inFactory)
        {
            factory = inFactory;
        }

        public IDevice SelectedDevice { get; set; }

        public IDeviceManager DeviceManager { get { return factory.DeviceManager(); } }

        public IApplicationManager ApplicationManager { get { return factory.ApplicationManager(); } }

        public IDeviceHubService DeviceHubService { get { return factory.DeviceHubService(); } }

        public INewDeviceDiscoverer Discoverer { get { return factory.Discoverer(); } }

        public IDiscoveryControl DiscoveryControl
        {
            get
            {
                // The discovery control is built together with the discoverer.
                factory.Discoverer();
                return factory.DiscoveryControl();
            }
        }

        public IBluetoothDevicePairing BluetoothDevicePairing { get { return factory.BluetoothDevicePairing(); } }

        public IRegistryManager RegistryManager { get { return factory.RegistryManager(); } }

        public ShellTileManager ShellTileManager { get { return factory.ShellTileManager(); } }

        public IUpdateTileHelper UpdateTileHelper { get { return factory.UpdateTileHelper(); } }

        public IBackingObjectStore BackingObjectStore { get { return factory.BackingObjectStore(); } }

        public IDeviceConfigurationProvider DeviceConfigurationProvider { get { return factory.DeviceConfigurationProvider(); } }

        public IDevicePageLauncher DevicePageLauncher { get { return factory.DevicePageLauncher(); } }

        public IDataStorage DataStorage { get { return factory.DataStorage(); } }

        public INPSFeedbackLauncher NPSFeedbackLauncher { get { return factory.NPSFeedbackLauncher(); } }

        public IDeviceResetter DeviceResetter { get { return factory.DeviceResetter(); } }

        public INetworkMonitor NetworkMonitor { get { return factory.NetworkMonitor(); } }

        public IApplicationBar ApplicationBar()
        {
            return factory.ApplicationBar();
        }

        public async Task LoadInitial()
        {
            Tracer.Trace(">>LoadInitial");
            DeviceHubService.Load();
            await DeviceManager.LoadDevices();
            Tracer.Trace("<<LoadInitial");
        }

        public async Task LoadTheRest()
        {
            Tracer.Trace(">>LoadTheRest");
            await NetworkMonitor.Resfresh();
            var discoverer = Discoverer;
            factory.ChannelListener();
            factory.DeviceAvailabilityMonitor().Start();
            factory.NearbyDeviceAvailabilityMonitor().Start();
            DiscoveryControl.UserActivity();
            await ApplicationManager.LoadInstalledApplications();
            ApplicationManager.ResumeApplicationsDownload();
            Tracer.Trace("<<LoadTheRest");
        }

        public async Task RefreshContent()
        {
            DeviceHubService.Load();
            await DeviceManager.RefreshDevices();
            factory.DeviceAvailabilityMonitor().Start();
            factory.NearbyDeviceAvailabilityMonitor().Start();
            DiscoveryControl.UserActivity();
            ApplicationManager.ResumeApplicationsDownload();
        }

        public void UnloadContent()
        {
            DiscoveryControl.Stop();
            factory.DeviceAvailabilityMonitor().Stop();
            factory.NearbyDeviceAvailabilityMonitor().Stop();
            DeviceManager.UnloadRefresh();
            DeviceManager.SaveDevices();
            DeviceHubService.Unload();
        }

        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                factory.Dispose();
            }
        }
    }
}
