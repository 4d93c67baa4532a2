/*
 * Contract for the Devices and NearbyDevices lists, which are loaded and refreshed asynchronously.
 * It also offers remember, forget, per-device and whole-list saving, two unload operations and an
 * AutoResetEvent tied to Bluetooth device syncing. Removals arrive through DeviceRemovedEvent, and
 * property changes through INotifyPropertyChanged.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Models;
    using System.ComponentModel;
    using System.Threading;
    using System.Threading.Tasks;

    public interface IDeviceManager : INotifyPropertyChanged
    {
        event DeviceRemovedEvent DeviceRemovedEvent;

        DeviceList Devices { get; }

        DeviceList NearbyDevices { get; }

        AutoResetEvent SyncBtDevicesFinished { get; }

        bool AppOutOfDate { get; }

        bool ForgetDevice(IDevice device);

        bool RememberDevice(IDevice device);

        void SaveChanges(IDevice device);

        void SaveDevices();

        void UnloadRefresh();

        void Unload();

        Task LoadDevices();

        Task RefreshDevices();
    }
}
