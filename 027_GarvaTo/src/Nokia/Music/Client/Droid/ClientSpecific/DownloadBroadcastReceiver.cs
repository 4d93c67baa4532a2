/*
 * Relays the platform's download-complete broadcast to the app's downloader service as a
 * status-changed operation carrying the finished download's id.
 */
using Android.App;
using Android.Content;
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.Client.Droid.Models.Offline;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    /// <summary>
    /// Exported, so the platform download service's broadcast reaches it through the intent filter.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Name = "com.nokia.garvato.client.DOWNLOAD_COMPLETE",
        Exported = true)]
    [IntentFilter(new[] { "android.intent.action.DOWNLOAD_COMPLETE" })]
    internal class DownloadBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var action = intent.Action;
            // The action is checked again because OnReceive can be called for any intent delivered
            // to this receiver, not only those matching the filter.
            if (action == "android.intent.action.DOWNLOAD_COMPLETE")
            {
                // A missing id extra yields 0, which is forwarded unchanged.
                var id = intent.GetLongExtra("extra_download_id", 0);

                context.ExecuteDownloaderOperation(DownloaderActionType.StatusChanged, id);
            }
        }
    }
}
