using Android.App;
using Android.Content;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.Models.Offline;
using GarvaTo.Droid.Services;
using GarvaTo.Features.Download;
using Newtonsoft.Json;
using System;
using DownloadStatus = GarvaTo.Features.Download.DownloadStatus;

namespace GarvaTo.Droid.Extensions
{
    static class DownloaderExtensions
    {
        #region Consts
        //Extras
        private const string ActionTypeKey = "ActionType";
        private const string DataKey = "Data";
        private const string DownloadCmd = "com.garvato.droid.download";
        #endregion
        /// <summary>
        /// Starts the downloader service with the provided data.
        /// </summary>
        /// <typeparam name="T">Data type. Has to be WrapUpdateData or Download!</typeparam>
        /// <param name="context">Context.</param>
        /// <param name="actionType">Downloader Action Type.</param>
        /// <param name="data">Data that intent should process as itemsCache. Can be either one or many depending on type of object.</param>
        public static void ExecuteDownloaderOperation<T>(this Context context, DownloaderActionType actionType, T data)
        {
            Intent downloaderIntent = new Intent(context, typeof(DownloaderService));
            downloaderIntent.SetAction(DownloadCmd);
            // TypeNameHandling.Objects writes a type name for each object so GetIntentDownloadData
            // can recreate the concrete types behind interfaces; the settings here and in
            // GetIntentDownloadData must stay in step.
            downloaderIntent.PutExtra(DataKey, new ParcelableData(JsonConvert.SerializeObject(data, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Objects })));
            // Stored as an int because the extras bundle has no enum slot; GetActionType casts it
            // back.
            downloaderIntent.PutExtra(ActionTypeKey, (int)actionType);
            context.StartService(downloaderIntent);
        }

        public static DownloaderActionType? GetActionType(this Intent intent)
        {
            // Intents with any other action, including a null action, give null, so the caller
            // skips processing.
            if (DownloadCmd.Equals(intent.Action))
            {
                // A missing key makes GetInt return 0, which is then cast to the enum unchanged.
                return (DownloaderActionType)intent.Extras.GetInt(ActionTypeKey);
            }
            return null;
        }

        public static T GetIntentDownloadData<T>(this Intent intent)
        {
            if (intent != null && intent.HasExtra(DataKey))
            {
                // The 'as' cast yields null for a parcelable of another type, which falls through
                // to the default result.
                ParcelableData parcelableData = intent.Extras.GetParcelable(DataKey) as ParcelableData;
                if (parcelableData != null)
                {
                    return JsonConvert.DeserializeObject<T>(parcelableData.Data, new JsonSerializerSettings()
                    {
                        TypeNameHandling = TypeNameHandling.Objects
                    });
                }
            }
            // A null intent, a missing extra or a wrong parcelable type all give default(T): null
            // for an array, 0 for a long id.
            return default(T);
        }

        /// <summary>
        /// detailedStatus is the DownloadManager reason column; it is only consulted for Paused and
        /// Failed.
        /// </summary>
        public static DownloadStatus ToDownloadStatus(this Android.App.DownloadStatus downloadStatus, int detailedStatus)
        {
            switch (downloadStatus)
            {
                case Android.App.DownloadStatus.Paused:
                    // For Paused, the reason value is reinterpreted as a DownloadPausedReason, so
                    // a waiting-for-network reason becomes WaitingForNetwork through the overload
                    // below.
                    return ((DownloadPausedReason)detailedStatus).ToDownloadStatus();
                case Android.App.DownloadStatus.Running:
                    return DownloadStatus.Downloading;
                case Android.App.DownloadStatus.Pending:
                    return DownloadStatus.Queued;
                case Android.App.DownloadStatus.Successful:
                    return DownloadStatus.Downloaded;
                // Insufficient space is singled out; every other failure maps to Failed.
                case Android.App.DownloadStatus.Failed when detailedStatus == (int)Android.App.DownloadError.InsufficientSpace:
                    return DownloadStatus.FailedWithUserContent;
                case Android.App.DownloadStatus.Failed:
                    return DownloadStatus.Failed;
                default:
                    // Any status outside the five handled raises, so an unexpected platform value
                    // surfaces as an exception in the caller.
                    throw new ArgumentOutOfRangeException(nameof(downloadStatus));
            }
        }

        public static DownloadStatus ToDownloadStatus(this DownloadPausedReason pausedStatus)
        {
            switch (pausedStatus)
            {
                case DownloadPausedReason.WaitingForNetwork:
                    return DownloadStatus.WaitingForNetwork;
                case DownloadPausedReason.WaitingToRetry:
                    return DownloadStatus.WaitingToRetry;
                case DownloadPausedReason.QueuedForWifi:
                    return DownloadStatus.WaitingForWifi;
                case DownloadPausedReason.Unknown:
                    // An unknown pause reason is treated as still queued rather than as a failure.
                    return DownloadStatus.Queued;
                default:
                    // Every other pause reason throws.
                    throw new ArgumentOutOfRangeException(nameof(pausedStatus));
            }
        }
    }
}
