/*
 * Contract for showing a marketplace detail page.
 */
namespace Nokia.DeviceHub.Wrappers
{
    public interface IMarketplaceDetailTask
    {
        void Show();
    }
}
