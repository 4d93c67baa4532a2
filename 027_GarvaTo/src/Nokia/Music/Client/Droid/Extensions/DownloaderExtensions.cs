using System;
using Android.Content;
using Android.OS;
using Nokia.Music.Client.Droid.ClientSpecific;
using Nokia.Music.Client.Droid.Models.Offline;
using Nokia.Music.Client.Droid.Services;
using Nokia.Music.Droid.Backgroundaudio;
using Nokia.Music.Features.Download;
using Newtonsoft.Json;

namespace Nokia.Music.Client.Droid.Extensions
{
    internal static class DownloaderExtensions
    {
        private const string ActionTypeKey = "ActionType";
        private const string DataKey = "Data";
        private const string DownloadCmd = "com.nokia.app.garvato.download";

        /// <summary>
        /// Any payload type works as long as Json.NET can serialize it. TypeNameHandling.Objects
        /// writes type names, so GetIntentDownloadData can rebuild concrete IDownload instances
        /// from an array of interfaces.
        /// </summary>
        public static void ExecuteDownloaderOperation<T>(this Context context, DownloaderActionType actionType, T data)
        {
            Intent downloadIntent = new Intent(context, typeof(DownloaderService));
            downloadIntent.SetAction(DownloadCmd);

            var dataParceable = new ParcelableData(JsonConvert.SerializeObject(data, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Objects
                }));

            downloadIntent.PutExtra(DataKey, dataParceable);
            // The enum travels as an int and is cast back in GetActionType.
            downloadIntent.PutExtra(ActionTypeKey, (int)actionType);
            context.StartService(downloadIntent);
        }

        /// <summary>
        /// Returns null for intents not built by ExecuteDownloaderOperation. For a matching action
        /// without the type extra, Bundle.GetInt returns 0, which is then cast to the enum.
        /// </summary>
        public static DownloaderActionType? GetActionType(this Intent intent)
        {
            if (DownloadCmd.Equals(intent.Action))
            {
                return (DownloaderActionType)intent.Extras.GetInt(ActionTypeKey);
            }

            return null;
        }

        /// <summary>
        /// Returns default(T) when the intent is null, has no Data extra, or that extra is not a
        /// ParcelableData.
        /// </summary>
        public static T GetIntentDownloadData<T>(this Intent intent)
        {
            if (intent != null && intent.HasExtra(DataKey))
            {
                if (intent.Extras.GetParcelable(DataKey) is ParcelableData data)
                {
                    return JsonConvert.DeserializeObject<T>(data.Data, new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.Objects
                    });
                }
            }

            return default(T);
        }

        /// <summary>
        /// detailedStatus is the DownloadManager reason column. For example, Paused with a reason
        /// of QueuedForWifi gives WaitingForWifi, and Failed with InsufficientSpace gives Cancelled
        /// rather than Failed. Any status not listed throws.
        /// </summary>
        public static DownloadStatus ToDownloadStatus(this Android.App.DownloadStatus downloadStatus, int detailedStatus)
        {
            switch (downloadStatus)
            {
                case Android.App.DownloadStatus.Paused:
                    return ToDownloadStatus((Android.App.DownloadPausedReason) detailedStatus);
                case Android.App.DownloadStatus.Failed:
                {
                    if ((int)Android.App.DownloadError.InsufficientSpace == detailedStatus)
                        return DownloadStatus.Cancelled;
                    else
                        return DownloadStatus.Failed;
                }
                case Android.App.DownloadStatus.Pending:
                    return DownloadStatus.Queued;
                case Android.App.DownloadStatus.Running:
                    return DownloadStatus.Downloading;
                case Android.App.DownloadStatus.Successful:
                    return DownloadStatus.Downloaded;
            }

            throw new ArgumentOutOfRangeException("downloadStatus");
        }

        /// <summary>
        /// Any paused reason other than the four listed throws ArgumentOutOfRangeException.
        /// </summary>
        public static DownloadStatus ToDownloadStatus(this Android.App.DownloadPausedReason pausedStatus)
        {
            switch (pausedStatus)
            {
                case Android.App.DownloadPausedReason.QueuedForWifi:
                    return DownloadStatus.WaitingForWifi;
                case Android.App.DownloadPausedReason.Unknown:
                    return DownloadStatus.Queued;
                case Android.App.DownloadPausedReason.WaitingForNetwork:
                    return DownloadStatus.WaitingForNetwork;
                case Android.App.DownloadPausedReason.WaitingToRetry:
                    return DownloadStatus.Paused;
            }

            throw new ArgumentOutOfRangeException("pausedStatus");
        }
    }
}
