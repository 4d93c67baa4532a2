/*
 * Opens the store detail page for an application and logs the launch to analytics beforehand,
 * keyed by the application's store identifier.
 */
using Microsoft.Phone.Tasks;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Utils;
using System.Collections.Generic;

namespace Nokia.DeviceHub.Utils
{
    public class MarketplaceLauncher : IMarketplaceLauncher
    {
        private IDeviceHubAnalytics analytics;

        public MarketplaceLauncher(IDeviceHubAnalytics inAnalytics)
        {
            this.analytics = inAnalytics;
        }

        public void ShowInMarketplace(IMarketplaceApplication app)
        {
            MarketplaceDetailTask detailTask = new MarketplaceDetailTask();
            // The same id is sent to analytics below, so the logged event names the application
            // whose page is shown.
            detailTask.ContentIdentifier = app.MarketplaceId;
            detailTask.ContentType = MarketplaceContentType.Applications;

            analytics.LogUserActivity("MarketplaceApplicationLaunched",
                new Dictionary<string, string>() { { "MarketplaceApplicationId", app.MarketplaceId } });
            detailTask.Show();
        }
    }
}
