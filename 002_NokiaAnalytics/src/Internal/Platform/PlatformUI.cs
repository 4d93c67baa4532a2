using System;
using System.Net.NetworkInformation;
using System.Windows;
using Nokia.Analytics.Internal.Data.Framework;
using System.Windows.Threading;

namespace Nokia.Analytics.Internal.Platform
{
    internal class PlatformUI
    {
        /// <summary>
        /// Method to launch message box dialog on UI thread
        /// </summary>
        /// <param name="message">Message content</param>
        /// <param name="title">Application title</param>
        public static void ShowDialog(string message, string title)
        {
            // An empty or null message shows nothing.
            if (!string.IsNullOrEmpty(message))
            {
                // BeginInvoke makes this callable from any thread. The method returns before the
                // dialog is shown.
                Deployment.Current.Dispatcher.BeginInvoke(() => MessageBox.Show(message, title, MessageBoxButton.OK));
            }
        }

        /// <summary>
        /// Registers network address changed to platform
        /// </summary>
        /// <param name="networkChangeEventHandler">Network change event handler</param>
        public static void RegisterNetworkChangedEventHandler(NetworkAddressChangedEventHandler networkChangeEventHandler)
        {
            if (networkChangeEventHandler == null)
                throw new ArgumentNullException("networkChangeEventHandler");

            // Subscribing happens later on the UI thread, so changes that occur before the
            // dispatcher runs this are not seen.
            Deployment.Current.Dispatcher.BeginInvoke(() => NetworkChange.NetworkAddressChanged += networkChangeEventHandler);
        }

        /// <summary>
        /// Notify send complete to application. Always send notify send complete to Deployment's Thread.
        /// </summary>
        /// <param name="sendStatusHandler">Application's send status handler</param>
        /// <param name="clientInfo">ClientInfo object</param>
        /// <param name="sendArgs">send status arguments</param>
        public static void NotifySendComplete(EventHandler<AnalyticsSendStatusArgs> sendStatusHandler, ClientInfo clientInfo, AnalyticsSendStatusArgs sendArgs)
        {
            if (sendStatusHandler == null)
                throw new ArgumentNullException("sendStatusHandler");

            if (clientInfo == null)
                throw new ArgumentNullException("clientInfo");

            if (sendArgs == null)
                throw new ArgumentNullException("sendArgs");

            if (sendStatusHandler != null)
            {
                // The handler runs asynchronously on the UI thread, after this method returns.
                Deployment.Current.Dispatcher.BeginInvoke(() => sendStatusHandler(clientInfo, sendArgs));
            }
        }
    }
}
