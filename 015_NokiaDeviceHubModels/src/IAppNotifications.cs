/*
 * Read-only identifying strings: name, id hash, image path and product ID.
 */
namespace Nokia.DeviceHub.Models
{
    public interface IAppNotifications
    {
        string Name { get; }
        string IdHash { get; }
        string ImagePath { get; }
        string ProductID { get; }
    }
}
