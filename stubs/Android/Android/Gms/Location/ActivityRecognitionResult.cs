// Stand-in for Google Play services' ActivityRecognitionResult (carried in an intent extra; the launcher's `motion`
// command delivers one as the recognition client would).
using Android.Content;

namespace Android.Gms.Location
{
    public class ActivityRecognitionResult : Java.Lang.Object, Android.OS.IParcelable
    {
        public const string ExtraKey = "com.google.android.location.internal.EXTRA_ACTIVITY_RESULT";

        public ActivityRecognitionResult(DetectedActivity mostProbableActivity, long time)
        {
            MostProbableActivity = mostProbableActivity;
            Time = time;
        }

        public DetectedActivity MostProbableActivity { get; private set; }

        public long Time { get; private set; }

        public static bool HasResult(Intent intent)
        {
            return intent != null && intent.HasExtra(ExtraKey);
        }

        public static ActivityRecognitionResult ExtractResult(Intent intent)
        {
            return intent?.GetParcelableExtra(ExtraKey) as ActivityRecognitionResult;
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Android.OS.Parcel dest, Android.OS.ParcelableWriteFlags flags)
        {
        }
    }
}
