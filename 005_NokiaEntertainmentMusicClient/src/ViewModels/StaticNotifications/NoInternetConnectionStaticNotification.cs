/*
 * Keeps a static notification shown while no network connection is available. Initialise shows it
 * at start-up if offline, and the network-status hook hides it at once when the network returns
 * but shows it only if the loss lasts five seconds. Clicking it opens a dialog whose Ok action
 * deselects all app bar items.
 */
using System;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications
{
    internal sealed class NoInternetConnectionStaticNotification : StaticNotificationBase
    {

        public NoInternetConnectionStaticNotification(IDispatcher dispatch)
            : base(dispatch)
        {
        }

        /// <summary>
        /// Gets or sets the app bar view model.
        /// </summary>
        [Inject]
        public AppBarViewModel AppBarViewModel { private get; set; }

        protected override async Task NetworkStatusChangedHook()
        {
            if (NetworkInformation.IsNetworkAvailable)
            {
                Logger.Debug(this, "Network connection established");
                IsVisible = false;
            }
            else
            {
                Logger.Debug(this, "Network lost, waiting five seconds to confirm...");

                // The delay skips brief drops: the second check decides visibility, so a
                // connection that returns within five seconds leaves the notification hidden.
                await Task.Delay(TimeSpan.FromSeconds(5));

                if (!NetworkInformation.IsNetworkAvailable)
                {
                    IsVisible = true;
                }
                else
                {
                    Logger.Debug(this, "Network connection reestablished after waiting 5 seconds");
                }
            }
        }

        public override void Initialise()
        {
            // Only offline matters here; when online the field keeps its default false, and no
            // five-second wait applies at start-up.
            if (!NetworkInformation.IsNetworkAvailable)
            {
                Logger.Debug(this, "Initialised with no internet connection");
                IsVisible = true;
            }
        }

        private void OnConnectionMessageClosed()
        {
            // Runs as the dialog's Ok action and clears the app bar selection through the injected
            // AppBarViewModel.
            AppBarViewModel.DeselectAllCommand.Execute(null);
        }

        protected override async void OnWhenClickedCommand()
        {
            Logger.Debug(this, "Network still not available, showing message");

            await MessageDialog.ShowAsync(
                Translation.InternetLossDialogContent,
                Translation.InternetLossDialogTitle,
                new MessageDialogCommand(MessageDialogCommandType.Ok, OnConnectionMessageClosed));
        }
    }
}
