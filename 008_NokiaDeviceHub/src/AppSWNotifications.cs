/*
 * Shows localized dialogs through an injected message box, pairing a resource text with a title
 * and an OK or OK/Cancel button set, and returns the user's choice unchanged so the caller decides
 * what follows. In App's update check, for example, the reboot happens only when the restart
 * dialog returns OK. A static helper posts a toast notification and needs no instance or message
 * box.
 */
using System.Windows;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Wrappers;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace Nokia.DeviceHub
{
    public class AppSWNotifications
    {
        /// <summary>
        /// Every dialog goes through this box, so a replacement implementation can stand in for the
        /// real one and return a chosen result.
        /// </summary>
        private IMessageBox messageBoxInstance;

        public AppSWNotifications(IMessageBox inMessageBox)
        {
            this.messageBoxInstance = inMessageBox;
        }

        /// <summary>
        /// Only an OK button is offered; App reboots only when OK comes back and terminates the app
        /// in either case.
        /// </summary>
        public MessageBoxResult LaunchRestartPhoneUpdateNotification()
        {
            return
                messageBoxInstance.Show(AppResources.NLNokiaDeviceHubRestartPhoneDialogText,
                  AppResources.NLNokiaDeviceHubRestartPhoneDialogTitleText, MessageBoxButton.OK);
        }

        public MessageBoxResult LaunchWindowsVersionUpdateNotification()
        {
            return
                messageBoxInstance.Show(AppResources.NLNokiaDeviceHubWindowsUpdateDialogText,
                  AppResources.NLNokiaDeviceHubWindowsUpdateDialogTitleText, MessageBoxButton.OK);
        }

        public MessageBoxResult LaunchUpdateAppNotification()
        {
            return
                messageBoxInstance.Show(AppResources.NLNokiaDeviceHubAppUpdateDialogText,
                  AppResources.NLNokiaDeviceHubAppUpdateDialogTitleText, MessageBoxButton.OKCancel);
        }

        /// <summary>
        /// The device name fills the format placeholder of the resource text: for a device named
        /// Headset, a {0} in the text becomes Headset, while the title stays fixed.
        /// </summary>
        public MessageBoxResult LaunchFirmWareUpdateNotification(string deviceName)
        {
            return
                messageBoxInstance.Show(string.Format(AppResources.NLNokiaDeviceHubFirmwareDialogText, deviceName),
                  AppResources.NLNokiaDeviceHubFirmwareDialogTitleText, MessageBoxButton.OK);
        }

        public MessageBoxResult LaunchTurnBluetoothOnNotification()
        {
            return
                messageBoxInstance.Show(AppResources.NLNokiaDeviceHubTurnBluetoothOnDialogText,
                  AppResources.NLNokiaDeviceHubTurnBluetoothOnDialogTitleText, MessageBoxButton.OKCancel);
        }

        /// <summary>
        /// Only the body text is formatted with the name; the OK/Cancel result tells the caller
        /// whether to go on with the disconnect.
        /// </summary>
        public MessageBoxResult LaunchDisconnectConfirmationDialog(string deviceName)
        {
            return
                messageBoxInstance.Show(string.Format(AppResources.NLNokiaDeviceHubDisconnectDialogText, deviceName),
                  AppResources.NLNokiaDeviceHubDisconnectDialogTitleText, MessageBoxButton.OKCancel);
        }

        public MessageBoxResult LaunchRemoveConfirmationDialog(string deviceName)
        {
            return
                messageBoxInstance.Show(string.Format(AppResources.NLNokiaDeviceHubRemoveDialogText, deviceName),
                  AppResources.NLNokiaDeviceHubRemoveDialogTitleText, MessageBoxButton.OKCancel);
        }

        public MessageBoxResult LaunchResetInstructionDialog()
        {
            return
                messageBoxInstance.Show(AppResources.NLNokiaDeviceHubResetWLCText,
                  AppResources.NLNokiaDeviceHubResetWLCTitleText, MessageBoxButton.OK);
        }

        public MessageBoxResult LaunchSettingsMissingDialog()
        {
            return
                messageBoxInstance.Show(AppResources.NLNokiaDeviceHubWLCMissingSettingText,
                  AppResources.NLNokiaDeviceHubWLCMissingSettingTitleText, MessageBoxButton.OK);
        }

        public MessageBoxResult LaunchResetConfirmationDialog()
        {
            return
                this.messageBoxInstance.Show(AppResources.NLNokiaDeviceHubResetDialogText,
                                             AppResources.NLNokiaDeviceHubResetDialogTitleText,
                                             MessageBoxButton.OKCancel);
        }

        /// <summary>
        /// Builds the toast from the system image-and-text template, so the layout comes from the
        /// platform and only the text is set here.
        /// </summary>
        public static void SendToast(string message)
        {
            XmlDocument toastXml = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastImageAndText01);
            XmlNodeList toastTextElements = toastXml.GetElementsByTagName("text");
            // The template's first text element takes the message; its image element is left as
            // the template supplies it.
            toastTextElements[0].InnerText = message;

            IXmlNode toastNode = toastXml.SelectSingleNode("/toast");
            ToastNotification toast = new ToastNotification(toastXml);

            // A new notifier is created on each call and the toast is shown at once.
            ToastNotificationManager.CreateToastNotifier().Show(toast);
        }
    }
}
