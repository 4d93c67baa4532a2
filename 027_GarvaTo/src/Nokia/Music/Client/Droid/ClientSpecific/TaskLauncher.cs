using System;
using Android.App;
using Android.Content;
using Android.Provider;
using Nokia.Music.Features.ClientSpecific;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    /// <summary>
    /// Opens other apps: the device's music player, the app's store page, the system settings and
    /// web pages.
    /// </summary>
    public class TaskLauncher : ITaskLauncher
    {
        private const string MusicPlayerAction = "android.intent.action.MUSIC_PLAYER";

        public void LaunchNativeMediaPlayer()
        {
            Start(new Intent(MusicPlayerAction));
        }

        public void LaunchStoreForUpgrade()
        {
            // The store page of this app.
            Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + Application.Context.PackageName)));
        }

        public void LaunchSettings()
        {
            Start(new Intent(Settings.ActionSettings));
        }

        public void LaunchUrl(Uri url)
        {
            if (url == null)
            {
                return;
            }

            Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url.OriginalString)));
        }

        private static void Start(Intent intent)
        {
            // The application context is not an activity, so the app opens in a task of its own.
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}
