// Stand-in for Google Play services' ActivityRecognitionApi.
using Android.App;
using Android.Gms.Common.Apis;

namespace Android.Gms.Location
{
    public interface IActivityRecognitionApi
    {
        void RequestActivityUpdates(IGoogleApiClient client, long detectionIntervalMillis, PendingIntent callbackIntent);

        void RemoveActivityUpdates(IGoogleApiClient client, PendingIntent callbackIntent);
    }
}
