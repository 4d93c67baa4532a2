// Stand-in for Windows.ApplicationModel.Background.DeviceManufacturerNotificationTrigger (Windows Phone 8.1).
namespace Windows.ApplicationModel.Background
{
    public sealed class DeviceManufacturerNotificationTrigger : IBackgroundTrigger
    {
        public DeviceManufacturerNotificationTrigger(string triggerQualifier, bool oneShot)
        {
            this.TriggerQualifier = triggerQualifier;
            this.OneShot = oneShot;
        }

        public string TriggerQualifier { get; private set; }

        public bool OneShot { get; private set; }

        public override string ToString()
        {
            return "DeviceManufacturerNotification:" + this.TriggerQualifier;
        }
    }
}
