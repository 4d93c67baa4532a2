using System.Collections.Generic;
using System.Collections.ObjectModel;

using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    /// <summary>
    /// Keeps Marketplace applications and Capabilities so that they stay available
    /// after content providers complete their work.
    /// </summary>
    public class DHDataContext
    {
        /// <summary>
        /// Both collections start empty and non-null so readers need no null check, though the
        /// public setters can still replace them.
        /// </summary>
        public DHDataContext()
        {
            // We have to reinitialize lists here because we don't know if they will exist.
            this.Capabilities = new List<ICapability>();
            this.Applications = new ObservableCollection<IMarketplaceApplication>();
        }
        public ObservableCollection<IMarketplaceApplication> Applications { get; set; }
        public List<ICapability> Capabilities { get; set; }
    }
}
