/*
 * Tells the user that the offline radio station limit has been reached, using the entitlements'
 * OfflineLimit to pick the message. When an upgrade is possible, the dialog offers one button, and
 * its asynchronous result goes to ShowPremium. ShowPremium records the offline subscription source
 * and then opens the premium page.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Translations;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Phone.Notification;
using System;
using System.Text;

namespace Nokia.Media.MusicClient.Models.Premium
{
    public sealed class PremiumLimitsMessager : IPremiumLimitsMessager
    {
        private readonly IMusicClientAnalytics _analytics;
        private readonly IApplicationDispatcherService _applicationDispatcher;
        private readonly IMessageBox _messageBox;
        private readonly INavigationModel _navigation;
        private readonly IUserEntitlements _userEntitlements;

        public PremiumLimitsMessager(
            IUserEntitlements userEntitlements,
            IMessageBox messageBox,
            IMusicClientAnalytics analytics,
            IApplicationDispatcherService applicationDispatcher,
            INavigationModel navigation)
        {
             this._userEntitlements = userEntitlements;
             this._messageBox = messageBox;
             this._analytics = analytics;
             this._applicationDispatcher = applicationDispatcher;
             this._navigation = navigation;
        }

        /// <summary>
        /// Users who can upgrade get a formatted upsell with a button and a callback; everyone else
        /// gets only a title and body, with no callback.
        /// </summary>
        public void ShowStationLimitReached()
        {
            if (this._userEntitlements.OfflineLimit.CanUpgrade)
            {
                var messageText = new StringBuilder();
                messageText.AppendFormat(Resource.RadioOfflineStationUpsellBody1, this._userEntitlements.OfflineLimit.Default);
                // AppendFormat leaves its line open, so the first empty AppendLine ends it and the
                // second adds a blank line. The result is Body1, a blank line, then Body2, each
                // ending in a newline.
                messageText.AppendLine(string.Empty);
                messageText.AppendLine(string.Empty);
                messageText.AppendLine(Resource.RadioOfflineStationUpsellBody2);

                this._messageBox.BeginShow(
                    Resource.RadioOfflineStationLimitTitle,
                    messageText.ToString(),
                    new[] { Resource.PremiumLearnMoreButtonTest },
                    0,
                    ShowPremium,
                    null);
            }
            else
            {
                this._messageBox.BeginShow(
                    Resource.RadioOfflineStationLimitTitle,
                    Resource.RadioOfflineStationLimitBody);
            }
        }

        /// <summary>
        /// This is the callback for the upsell dialog. EndShow finishes the show and gives the
        /// pressed button index; any value other than 0, including null, does nothing.
        /// </summary>
        private void ShowPremium(IAsyncResult result)
        {
            int? pressedButton = this._messageBox.EndShow(result);
            if (pressedButton == 0)
            {
                // The source is set before navigating, so it is already in place when the premium
                // page is opened through the UI dispatcher.
                this._analytics.SubscriptionSource = SubscriptionSource.Offline;
                this._applicationDispatcher.UiDispatch(() => this._navigation.NavigateTo("/Pages/Premium/Premium.xaml?InitPayment={0}"));
            }
        }
    }
}
