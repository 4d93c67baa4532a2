/*
 * Turns each Google Play Services activity recognition intent into a broadcast. The most probable
 * detected activity is mapped to a display name and sent with its confidence and the local time.
 * These travel as extras on an intent with the action "ActivityDetection.ActivityRecognitionData".
 */
using Android.App;
using Android.Content;
using Android.Gms.Location;
using System;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    [IntentFilterAttribute(new[] { "ActivityRecognitionIntentService" } )]
    [Service]
    public class ActivityRecognitionService : IntentService
    {
        public ActivityRecognitionService()
            : base("Activity Recognition Service")
        {
        }

        // IntentService calls this on its worker thread, one intent at a time. Intents that carry
        // no recognition result are ignored, and nothing is broadcast for them.
        protected override void OnHandleIntent(Intent intent)
        {
            if (ActivityRecognitionResult.HasResult(intent))
            {
                var result = ActivityRecognitionResult.ExtractResult(intent);
                Intent activityIntent = new Intent("ActivityDetection.ActivityRecognitionData");

                activityIntent.PutExtra("Activity", GetActivityName(result.MostProbableActivity.Type));
                activityIntent.PutExtra("Confidence", result.MostProbableActivity.Confidence);
                // Local time formatted with the current culture, so receivers get a
                // culture-dependent string rather than a fixed timestamp format.
                activityIntent.PutExtra("UpdateTime", DateTime.Now.ToString());
                this.SendBroadcast(activityIntent);
            }
        }

        // Any type not listed here, such as walking or running, gives an empty string.
        private string GetActivityName(int type)
        {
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

            return string.Empty;
        }
    }
}
