/*
 * Declares a dismissal delegate carrying PinEntryControlChangedEventArgs and a contract for
 * showing a message on a device. The contract also exposes an event of that delegate type.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public delegate void PinCodeNotificationDismissedEvent(object sender, PinEntryControlChangedEventArgs e);

    public interface IShowPinCodeEntry
    {
        event PinCodeNotificationDismissedEvent PinCodeNotificationDismissedEventHandler;

        void ShowMessageOnDevice(string message, IDevice device);
    }
}
