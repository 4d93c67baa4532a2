namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System.Collections.Generic;    
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Top-level collections get Applications, Collections and DeviceTypes from the parser, while
    /// subcollections get only Name, Description, Id and RuleSet and keep those lists null. MaxAge
    /// holds the text after "max-age=" or the fallback "28800", so it may contain more than digits.
    /// </summary>
    public class MarketplaceCollection : IMarketplaceCollection
    {
        /// <summary>
        /// Gets or sets collection description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets collection name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the marketplace ID of this collection.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the Max-Age header value from the http response headers from marketplace
        /// Defines the amount of seconds that the collection is valid.
        /// </summary>
        public string MaxAge { get; set; }

        /// <summary>
        /// Gets or sets the rule set applied to this collection.
        /// </summary>
        public IRule RuleSet { get; set; }

        /// <summary>
        /// Gets or sets the List of applications contained in this collection.
        /// </summary>
        public List<IMarketplaceApplication> Applications { get; set; }
        
        /// <summary>
        /// Gets or sets the List of subcollections contained in this collection.
        /// </summary>
        public List<IMarketplaceCollection> Collections { get; set; }

        /// <summary>
        /// Gets or sets the device types the collection is applied to.
        /// </summary>
        public List<string> DeviceTypes { get; set; }
    }
}
