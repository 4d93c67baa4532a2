using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Device.Location;
using System.Windows.Input;

namespace Nokia.DeviceHub.Models
{
    /// <summary>
    /// Contract for one discovered accessory; raises property change notifications so bound views
    /// refresh when status or names change.
    /// </summary>
    public interface IDevice : INotifyPropertyChanged
    {
        string Nickname { get; set; }
        
        AvailabilityStatusType Status { get; set; }

        DateTime LastStatusChange { get; }

        string FriendlyName { get; set; }

        List<ICapability> Capabilities { get; }

        DeviceType Type { get; set; }

        DeviceUpdateType UpdateType { get; set; }

        IDevice Self { get; }

        string Guid { get; }

        int LastSeenDiscoveryIndex { get; set; }
        
        bool CanBePinned { get; set; }

        bool CanBeReset { get; set; }

        bool IsInitializing { get; set; }

        bool IsBluetoothDevice { get; }
        
        /// <summary>
        /// Holds the time, position and a text label of the most recent sighting; the previous
        /// sighting is kept separately below.
        /// </summary>
        Tuple<DateTime, GeoCoordinate, String> LastSeenInfo { get; set; }

        Tuple<DateTime, GeoCoordinate, String> PrevLastSeenInfo{ get; set; }

        ICommand TriggerCanBeDeletedUpdate { get; }

        // This is almost exactly the same as triggering DeviceBecameOutOfRange but the event wasn't enough since lock screen tile had to be updated, too.
        void TriggerSelfChanged();

        // This is a helper property which returns the first capability content matching to the request given.
        // Note: Capabilities take hierarchy for their properties into account. 
        // For example: You can have properties "A:1;B:2" and "Device.A:2;C:3". If this capability was in the capabilities list - "A:1;B:2;Device.A:2;C:3" - the call 
        // "CapabilityPropertyValue("A") would result in "1", since shortest properties always win. If you wanted to get the second value for "A", you would have to 
        // give request as "Device.A" in this case.
        String CapabilityPropertyValue(List<ICapability>capas, String propertyKey);

        /// <summary>
        /// Checks whether two records describe the same accessory, so Combine can merge them
        /// instead of listing duplicates.
        /// </summary>
        bool CanCombine(IDevice otherDevice);

        /// <summary>
        /// Merges the other record into this one; the result reports whether anything was merged.
        /// </summary>
        bool Combine(IDevice otherDevice);

        bool HasEndPointReference(String reference);

        bool IsNFCOnlyDevice();

        AvailabilityStatusType UpdateStatus();

        bool Equals(Object other);
    }
}
