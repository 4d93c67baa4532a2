/*
 * Declares a dismissal delegate and a contract for three pairing notifications on a device: PIN
 * confirmation match, PIN entry through an IShowPinCodeEntry, and failure. Dismissal is reported
 * through the Dismissed event.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public delegate void NotificationDismissed(object sender, PinEntryControlChangedEventArgs e);

    public interface IBluetoothPairingNotifications
    {
        event NotificationDismissed Dismissed;
        void LaunchPinConfirmationMatchNotification(string pinCode, IDevice device);
        void LaunchPinEntryNotification(IDevice device, IShowPinCodeEntry pinCodeMsgShower);
        void LaunchPinFailureNotification(IDevice device);
    }
}
