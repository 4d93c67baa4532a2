/*
 * Wraps a platform Package as an IPackage, exposing its product id and name, precomputing a hash
 * of the brace-free product id, and logging an analytics event each time the package is launched.
 */
using System.Collections.Generic;
using Nokia.DeviceHub.Common.Analytics;
using Windows.ApplicationModel;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    public class DHPackage : IPackage
    {
        private Package package;
        private IDeviceHubAnalytics analytics;
        private int idHash;

        public DHPackage(Package inPackage, IDeviceHubAnalytics inAnalytics)
        {
            this.package = inPackage;
            this.analytics = inAnalytics;
            // Trim strips braces only at the ends, so "{1a2b}" and "1a2b" give the same hash; it
            // is computed once, here.
            idHash = this.package.Id.ProductId.Trim(new char[] { '{', '}' }).GetHashCode();
        }

        public int IdHash
        {
            get
            {
                return idHash;
            }
        }

        public string ProductId
        {
            get { return package.Id.ProductId; }
        }

        public string Name
        {
            get { return package.Id.Name; }
        }
 
        public void Launch(string parameters)
        {
            string productId = package.Id.ProductId.Trim(new char[] { '{', '}' });
            // The logged id is brace-free, unlike the ProductId property, which returns the raw
            // value.
            this.analytics.LogUserActivity("InstalledApplicationLaunched", new Dictionary<string, string>() { { "MarketplaceApplicationId", productId } });
            package.Launch(parameters);
        }

    }
}
