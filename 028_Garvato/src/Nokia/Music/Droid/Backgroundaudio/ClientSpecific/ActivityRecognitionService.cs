/*
 * Receives activity-recognition intents and rebroadcasts the most probable activity as a readable
 * name with its confidence and a timestamp. As an IntentService it handles intents off the main
 * thread, one at a time, and ignores intents that carry no recognition result. Listeners subscribe
 * to the "ActivityDetection.ActivityRecognitionData" action and read the "Activity", "Confidence"
 * and "UpdateTime" extras.
 */
using Android.App;
using Android.Content;
using Android.Gms.Location;

namespace Nokia.Music.Droid.Backgroundaudio.ClientSpecific
{
    [Service]
    [IntentFilter(new[] { "ActivityRecognitionIntentService" })]
    public class ActivityRecognitionService : IntentService
    {
        public ActivityRecognitionService()
            : base("Activity Recognition Service")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            if (!ActivityRecognitionResult.HasResult(intent))
                return;

            var result = ActivityRecognitionResult.ExtractResult(intent);

            //parse most probable activity and update broadcast user
            var activityIntentBroadcaster = new Intent("ActivityDetection.ActivityRecognitionData");
            activityIntentBroadcaster.PutExtra("Activity", GetActivityName(result.MostProbableActivity.Type));
            activityIntentBroadcaster.PutExtra("Confidence", result.MostProbableActivity.Confidence);
            // This is local time in the device culture's default format, so the layout of the
            // string varies by locale.
            activityIntentBroadcaster.PutExtra("UpdateTime", System.DateTime.Now.ToString());

            SendBroadcast(activityIntentBroadcaster);
        }

        private string GetActivityName(int type)
        {
            //DetectedActivity has authoritative definitions
            if (type == DetectedActivity.Unknown)
                return "Unknown";

            if (type == DetectedActivity.InVehicle)
                return "In Vehicle";

            if (type == DetectedActivity.OnBicycle)
                return "On Bicycle";

            if (type == DetectedActivity.OnFoot)
                return "On Foot";

            if (type == DetectedActivity.Still)
                return "Still";

            if (type == DetectedActivity.Tilting)
                return "Tilting";

            // Any type code not matched above gives an empty name rather than an error.
            return string.Empty;
        }
    }
}
