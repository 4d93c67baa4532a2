// Stand-in for the phone's accessory manager: an app that can send notifications to accessories.
namespace Microsoft.Phone.AccessoryManager.AbstractionLayer
{
    public interface IAppNotificationInfo
    {
        string Id { get; set; }
        string Name { get; set; }
    }
}
