/*
 * Shows Windows toast notifications for playback and download events, each with a localized
 * heading and a launch parameter that the app receives when the toast is activated. Public methods
 * pick the heading, body and launch parameter. Most hand them to ShowToast, which uses an image
 * template; LocalTrackChanged uses ShowTextToast, which uses a text-only template. Both helpers do
 * nothing when toasts are not enabled for the app, and every toast is silent. Now-playing toasts
 * can be suppressed while the main page is showing.
 */
using System;
using Nokia.Music.Features.Navigation;
using Nokia.Entertainment.Music.Client.Views;
using Nokia.Entertainment.Music.Client.Strings;
using NotificationsExtensions.ToastContent;
using Windows.UI.Notifications;

namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    internal sealed class ToastNotificationModel : IToastNotification
    {
        [Inject]
        public INavigation NavigationService { private get; set; }

        /// <summary>
        /// Write-only. TrackChanged and LocalTrackChanged read it and skip their toast only when it
        /// is true and MainPage is current.
        /// </summary>
        public bool BlockPlayToastNotification { private get; set; }

        public void TrackChanged(string textBodyLine1, string textBodyLine2, string imageSource)
        {
            if (NavigationService.IsCurrentPage<MainPage>() && BlockPlayToastNotification)
                return;

            ShowToast(Translation.NotificationNowPlayingTitle, textBodyLine1, textBodyLine2, imageSource, ToastNotificationConstants.PlayerToastParameter);
        }

        /// <summary>
        /// Uses the text-only template with no image.
        /// </summary>
        public void LocalTrackChanged(string textBodyLine1, string textBodyLine2)
        {
            if (NavigationService.IsCurrentPage<MainPage>() && BlockPlayToastNotification)
                return;

            ShowTextToast(Translation.NotificationNowPlayingTitle, textBodyLine1, textBodyLine2, ToastNotificationConstants.PlayerToastParameter);
        }

        /// <summary>
        /// The empty second line selects the single wrapping-body template in ShowToast.
        /// </summary>
        public void PlaylistChanged(string textBodyLine1, string imageSource)
        {
            ShowToast(Translation.NotificationStartedMixTitle, textBodyLine1, string.Empty, imageSource, ToastNotificationConstants.PlayerToastParameter);
        }

        public void DownloadStarted(string textBodyLine1, string imageSource)
        {
            // Passes an empty launch parameter, unlike DownloadComplete.
            ShowToast(Translation.NotificationDownloadTitle, textBodyLine1, string.Empty, imageSource, string.Empty);
        }

        public void DownloadComplete(string textBodyLine1, string imageSource)
        {
            ShowToast(Translation.NotificationDownloadFinishedTitle, textBodyLine1, string.Empty, imageSource, ToastNotificationConstants.DownloadToastParameter);
        }

        public void StoreDownloadsFailures()
        {
            // Uses fixed localized text and no image, so the default asset is shown.
            ShowToast(Translation.NotificationDownloadProblemTitle, Translation.NotificationDownloadProblemBody, string.Empty, string.Empty, ToastNotificationConstants.MyMusicToastParameter);
        }

        public void StoreDownloadsComplete()
        {
            ShowToast(Translation.NotificationDownloadsFinishedTitle, Translation.NotificationDownloadsFinishedBody, string.Empty, string.Empty, ToastNotificationConstants.MyMusicToastParameter);
        }

        /// <summary>
        /// Picks the template from textBodyLine2. A non-empty value gives a heading with two body
        /// lines; an empty or null value gives a heading with one wrapping body line. In both cases
        /// an empty imageSource falls back to the packaged default image, and the heading doubles
        /// as the image alt text.
        /// </summary>
        private static void ShowToast(string textHeading, string textBodyLine1, string textBodyLine2, string imageSource, string launchParameter)
        {
            var toastNotifier = ToastNotificationManager.CreateToastNotifier();
            // No toast is built when the notifier reports that notifications are not enabled.
            if (toastNotifier.Setting != NotificationSetting.Enabled)
                return;

            IToastNotificationContent content;
            if (!String.IsNullOrEmpty(textBodyLine2))
            {
                var toastContent = ToastContentFactory.CreateToastImageAndText04();
                toastContent.TextHeading.Text = textHeading;
                toastContent.TextBody1.Text = textBodyLine1;
                toastContent.TextBody2.Text = textBodyLine2;
                toastContent.Image.Src = string.IsNullOrEmpty(imageSource) ? "ms-appx:///Assets/PackArt-Explorer.Targetsize-48.png" : imageSource;
                toastContent.Image.Alt = textHeading;
                content = toastContent;
            }
            else
            {
                var toastContent = ToastContentFactory.CreateToastImageAndText02();
                toastContent.TextHeading.Text = textHeading;
                toastContent.TextBodyWrap.Text = textBodyLine1;
                toastContent.Image.Src = string.IsNullOrEmpty(imageSource) ? "ms-appx:///Assets/PackArt-Explorer.Targetsize-48.png" : imageSource;
                toastContent.Image.Alt = textHeading;
                content = toastContent;
            }

            content.Audio.Content = ToastAudioContent.Silent;
            // The launch parameter is what the app receives on activation from this toast.
            content.Launch = launchParameter;
            var toast = content.CreateNotification();
            toastNotifier.Show(toast);
        }

        /// <summary>
        /// Always shows two body lines, even when the second one is empty.
        /// </summary>
        private static void ShowTextToast(string textHeading, string textBodyLine1, string textBodyLine2, string launchParameter)
        {
            var toastNotifier = ToastNotificationManager.CreateToastNotifier();
            if (toastNotifier.Setting != NotificationSetting.Enabled)
                return;

            var content = ToastContentFactory.CreateToastText04();
            content.TextHeading.Text = textHeading;
            content.TextBody1.Text = textBodyLine1;
            content.TextBody2.Text = textBodyLine2;
            content.Audio.Content = ToastAudioContent.Silent;
            content.Launch = launchParameter;

            var toast = content.CreateNotification();
            toastNotifier.Show(toast);
        }
    }
}
