/*
 * Opens the marketplace detail page with a fresh task on each call.
 */
using Microsoft.Phone.Tasks;

namespace Nokia.DeviceHub.Wrappers
{
    public class DHMarketplaceDetailTask : IMarketplaceDetailTask
    {
        public void Show()
        {
            MarketplaceDetailTask task = new MarketplaceDetailTask();
            task.Show();
        }
    }
}
