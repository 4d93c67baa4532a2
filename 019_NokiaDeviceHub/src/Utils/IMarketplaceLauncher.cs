/*
 * Contract for showing a marketplace application to the user.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    public interface IMarketplaceLauncher
    {
        void ShowInMarketplace(IMarketplaceApplication app);
    }
}
