/*
 * A named store collection that nests applications and further collections, carries an IRule set
 * and device types, and keeps MaxAge as a string.
 */
using System;
using System.Collections.Generic;

namespace Nokia.DeviceHub.Models
{
    public interface IMarketplaceCollection
    {
        string Description { get; set; }

        string Id { get; set; }

        string Name { get; set; }

        string MaxAge { get; set; }

        IRule RuleSet { get; set; }

        List<IMarketplaceApplication> Applications { get; set; }

        List<IMarketplaceCollection> Collections { get; set; }

        List<String> DeviceTypes { get; set; }
    }
}
