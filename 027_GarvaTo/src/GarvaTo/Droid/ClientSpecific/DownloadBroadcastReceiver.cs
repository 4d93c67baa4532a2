using Android.App;
using Android.Content;
using GarvaTo.Droid.Extensions;
using GarvaTo.Droid.Models.Offline;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Hands each finished system download to the downloader service as a status change (the
    /// service's StatusChanged action); the service then moves the file into place, marks the
    /// download complete and tells its listeners. Exported, so the platform download service's
    /// broadcast reaches it through the intent filter.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = true)]
    [IntentFilter(new[] { DownloadManager.ActionDownloadComplete })]
    internal class DownloadBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == DownloadManager.ActionDownloadComplete)
            {
                var id = intent.GetLongExtra(DownloadManager.ExtraDownloadId, 0);
                context.ExecuteDownloaderOperation(DownloaderActionType.StatusChanged, id);
            }
        }
    }
}
