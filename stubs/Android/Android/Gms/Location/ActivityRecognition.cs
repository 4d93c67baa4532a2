// Stand-in for Google Play services' ActivityRecognition: updates are asked for with a pending intent, which the host's
// recognitions are sent to (ActivityRecognition.Deliver).
using Android.App;
using Android.Gms.Common.Apis;

namespace Android.Gms.Location
{
    public static class ActivityRecognition
    {
        public static readonly Api Api = new Api("ActivityRecognition.API");

        public static readonly IActivityRecognitionApi ActivityRecognitionApi = new RecognitionApi();

        /// <summary>The pending intent the app asked recognitions for (null before it asked).</summary>
        public static PendingIntent Requested { get; private set; }

        private sealed class RecognitionApi : IActivityRecognitionApi
        {
            public void RequestActivityUpdates(IGoogleApiClient client, long detectionIntervalMillis, PendingIntent callbackIntent)
            {
                Requested = callbackIntent;
            }

            public void RemoveActivityUpdates(IGoogleApiClient client, PendingIntent callbackIntent)
            {
                if (Requested == callbackIntent) Requested = null;
            }
        }
    }
}
