// Stand-in for the phone's accessory manager: an app that can send notifications to accessories.
namespace Microsoft.Phone.AccessoryManager.AbstractionLayer
{
    public class AppNotificationInfo : IAppNotificationInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
