using System;

namespace Nokia.DeviceHub.Models
{
    // Device adaptor is a class that will provide interface consisting of user experience interactions with 
    // the real object which holds capabilities and the name of the device
    // For example Device "작고 귀여운" could be an app or it could hold capabilities "NFC" and "BATTERY" and 
    // nickname could be "My Area Technician"
    public interface IDeviceBackingObject : IDisposable
    {       
        // Base bObject where actual implementation must implement
        IDevice Device { get; }

        // Base bObject where actual implementation must implement
        object BObject { get; }

        // Unique for certain implementation
        ulong Uid { get; }

        /// <summary>
        /// Reports whether the underlying object currently holds a connection to the accessory.
        /// </summary>
        bool IsConnected { get; }

        // The method should update the device, if we are not currently discovering the device (not active)
        void KeepDeviceInformationUpToDate(IDevice device);

        void RefreshDeviceStatus();

        /// <summary>
        /// Lets callers drop a backing object whose underlying object is no longer usable.
        /// </summary>
        bool IsBackingObjectValid();
    }
}
