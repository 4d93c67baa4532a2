/*
 * Shows the dialogs of Bluetooth pairing and reports each outcome through one Dismissed event as
 * PinEntryControlChangedEventArgs carrying the device, a pin and a result type. The pin
 * confirmation blocks on a standard message box and raises the event at once; the failure dialog
 * is a CustomMessageBox whose buttons raise it later; pin entry is shown by an IShowPinCodeEntry
 * whose own dismissal event is forwarded by a handler attached in the constructor. Subscribers
 * should attach to Dismissed before launching a dialog, because outcomes raised with no subscriber
 * are dropped.
 */
using System.Windows;
using Microsoft.Phone.Controls;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Wrappers;
using System;
using System.Windows.Markup;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Tasks;

namespace Nokia.DeviceHub
{
    public class BluetoothPairingNotifications : IBluetoothPairingNotifications
    {
        #region Fields

        private IMessageBox messageBoxInstance;
        private IShowPinCodeEntry pinInputMessageBox;
        private IShowSystemTray setSysTrayVisibility;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BluetoothPairingNotifications" /> class
        /// </summary>
        /// <param name="pinCodeMsgShower">Helps show the pinCode message box</param>
        /// <param name="systemTrayVisibility">Helps to hide system tray show the pinCode message box</param>
        public BluetoothPairingNotifications(IShowPinCodeEntry pinCodeMsgShower, IShowSystemTray systemTrayVisibility)
        {
            this.pinInputMessageBox = pinCodeMsgShower;
            this.setSysTrayVisibility = systemTrayVisibility;
            this.messageBoxInstance = new DHMessageBox();
            // Attached once for the object's life so pin-entry results reach Dismissed; this class
            // does not detach it.
            this.pinInputMessageBox.PinCodeNotificationDismissedEventHandler += PinInputMessageBox_PinCodeNotificationDismissedEventHandler;
        }

        #region DismissedEvent
        public event NotificationDismissed Dismissed;
        #endregion

        #region Notifications

        /// <summary>
        /// The text takes the nickname as {0} and the pin as {1}, the title the nickname. Show
        /// blocks until the user answers; OK maps to Accepted and any other result to Cancelled.
        /// </summary>
        public void LaunchPinConfirmationMatchNotification(string pinCode, IDevice device)
        {
            var choiceMade = this.messageBoxInstance.Show(string.Format(AppResources.NLNokiaDeviceHubPinDialogText, device.Nickname, pinCode), string.Format(AppResources.NLNokiaDeviceHubPinDialogTitleText, device.Nickname), MessageBoxButton.OKCancel);

            // The null check avoids a NullReferenceException when nobody has subscribed; the
            // outcome is then lost.
            if (this.Dismissed != null)
            {
                this.Dismissed(this, new PinEntryControlChangedEventArgs(device, pinCode, choiceMade == MessageBoxResult.OK ? PinEntryControlChangedEventArgs.QueryResultType.Accepted : PinEntryControlChangedEventArgs.QueryResultType.Cancelled));
            }
        }

        /// <summary>
        /// The dialog is shown on the instance passed here, while only the instance given to the
        /// constructor has its dismissal forwarded to Dismissed.
        /// </summary>
        public void LaunchPinEntryNotification(IDevice device, IShowPinCodeEntry pinCodeMsgShower)
        {
            pinCodeMsgShower.ShowMessageOnDevice(string.Format(AppResources.NLNokiaDeviceHubPinDialogTitleText, device.Nickname), device);
        }

        public void LaunchPinFailureNotification(IDevice device)
        {
            var messageBox = new CustomMessageBox()
            {
                Caption = AppResources.NLNokiaDeviceHubCantConnectDialogTitleText,
                Message = AppResources.NLNokiaDeviceHubCantConnectDialogText,
                RightButtonContent = AppResources.NLNokiaDeviceHubCancelButtonText,
                LeftButtonContent = AppResources.NLNokiaDeviceHubTryAgainButtonText
            };

            // If the resource direction string does not parse or the language tag is rejected, the
            // exception is swallowed and the box keeps its default direction and language.
            try
            {
                messageBox.FlowDirection = (FlowDirection) Enum.Parse(typeof (FlowDirection), AppResources.ResourceFlowDirection);
                messageBox.Language = XmlLanguage.GetLanguage(AppResources.ResourceLanguage);
            }
            catch { }

            // Left is Try again and right is Cancel; the pin is null in both because none is
            // entered here, and any other result raises nothing.
            messageBox.Dismissed += (sender, e) =>
            {
                switch (e.Result)
                {
                    case CustomMessageBoxResult.LeftButton:
                        messageBox.Dismiss();
                        if (this.Dismissed != null)
                        {
                            this.Dismissed(this, new PinEntryControlChangedEventArgs(device, null, PinEntryControlChangedEventArgs.QueryResultType.TryAgain));
                        }
                        break;
                    case CustomMessageBoxResult.RightButton:
                        messageBox.Dismiss();
                        if (this.Dismissed != null)
                        {
                            this.Dismissed(this, new PinEntryControlChangedEventArgs(device, null, PinEntryControlChangedEventArgs.QueryResultType.Cancelled));
                        }
                        break;
                }
            };

            // Show returns before the user chooses, so the outcome arrives only through the
            // handler above.
            messageBox.Show();
        }
        #endregion

        #region PinInputMessageBox event handler
        /// <summary>
        /// This function forwards PinQuery results to the Dismissed subscribers
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">PinQuery results</param>
        private void PinInputMessageBox_PinCodeNotificationDismissedEventHandler(object sender, PinEntryControlChangedEventArgs e)
        {
            // Forwards the arguments unchanged but names this object as sender, so subscribers see
            // one source for every pairing dialog.
            if (this.Dismissed != null)
            {
                this.Dismissed(this, e);
            }
        }
        #endregion
    }
}
