/*
 * Adapts a device-combined event into the save action supplied at construction. Each event invokes
 * that action once and ignores the sender and arguments.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Utils;
    using System;

    public class DeviceCombinedToSaveConverter
    {
        private Action saveChanges;

        public DeviceCombinedToSaveConverter(Action inSaveChanges)
        {
            this.saveChanges = inSaveChanges;
        }

        public void DeviceCombined(object sender, DeviceCombinedEventArgs e)
        {
            saveChanges.Invoke();
        }
    }
}
