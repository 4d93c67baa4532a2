/*
 * Holds the fields of one marketplace application, which MarketplaceCollectionXmlParser fills from
 * the collection XML. None of the setters raise change events. The only notification is for
 * DeviceTypes, and it is sent only when NotifyDeviceTypesChanged is called.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Nokia.DeviceHub.Models;

    public class MarketplaceApplication : IMarketplaceApplication, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Category { get; set; }

        public string Description { get; set; }

        public string MarketplaceId { get; set; }

        /// <summary>
        /// The parser sets this to the hash code of the upper-cased MarketplaceId, so IDs that
        /// differ only in letter case get the same value.
        /// </summary>
        public int IdHash { get; set; }

        public string Name { get; set; }

        public string Publisher { get; set; }

        public string ThumbnailUrl { get; set; }

        public string Version { get; set; }

        public string DisplayPrice { get; set; }

        public double Price { get; set; }

        public int RatingCount { get; set; }

        public double AverageRating { get; set; }

        public List<string> CapabilityIds { get; set; }

        public List<string> DeviceTypes { get; set; }

        /// <summary>
        /// Call this after replacing or changing DeviceTypes, because the setter does not notify
        /// listeners. With no subscribers, nothing happens.
        /// </summary>
        public void NotifyDeviceTypesChanged()
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("DeviceTypes"));
            }
        }
    }
}
