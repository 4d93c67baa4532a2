/*
 * Contract for one capability of a device: identity strings, a settable status, string properties,
 * service names and analytics metadata, with change notification. Device compares and merges
 * capabilities through Equals, and rules test Properties and Services.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Nokia.DeviceHub.Models
{
    public interface ICapability : INotifyPropertyChanged
    {
        string Id { get; }
        string Name { get; }
        string EndPointReference { get; }
        AvailabilityStatusType Status { get; set; }
        IDictionary<string, string> Properties { get; }
        List<string> Services { get; }
        Dictionary<string, string> AnalyticsMetadata { get; }

        CapabilityType GetCapabilityType();
        bool Equals(object other);
        bool HasSameValueForProperty(string propertyKey, ICapability other);
    }
}
