/*
 * Describes one store application listing: identity, publisher, version, price as number and
 * display text, rating, and the capability IDs and device types it relates to.
 */
using System;
using System.Collections.Generic;

namespace Nokia.DeviceHub.Models
{
    public interface IMarketplaceApplication
    {
        string Category { get; set; }
        string Description { get; set; }
        string MarketplaceId { get; set; }
        int IdHash { get; }
        string Name { get; set; }
        String Publisher { get; set; }
        String ThumbnailUrl { get; set; }
        String Version { get; set; }
        String DisplayPrice { get; set; }
        Double Price { get; set; }
        Int32 RatingCount { get; set; }
        Double AverageRating { get; set; }
        List<String> CapabilityIds { get; }
        List<String> DeviceTypes { get; set; }
        /// <summary>
        /// Lets callers signal a DeviceTypes change themselves, since editing the list in place
        /// goes through no setter.
        /// </summary>
        void NotifyDeviceTypesChanged();
    }
}
