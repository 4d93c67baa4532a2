/*
 * Turns each activity-recognition broadcast into a MotionReading and passes it to the
 * GooglePlayListener given at construction.
 */
using Android.Content;
using Nokia.Music.Features.MotionMonitor;
using Nokia.Music.Types;
using System;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    class MotionBroadcastReceiver : BroadcastReceiver
    {
        private GooglePlayListener _monitor;

        internal MotionBroadcastReceiver(GooglePlayListener monitor)
            : base()
        {
            _monitor = monitor;
        }

        public override void OnReceive(global::Android.Content.Context context, Intent intent)
        {
            var motion = new MotionReading();
            var activityText = intent.GetStringExtra("Activity");
            // Maps the "Activity" extra onto UserEventActivity; any other text, or a missing
            // extra, leaves the field at its MotionReading default.
            switch (activityText)
            {
                case "In Vehicle":
                    motion.UserEventActivity = UserEventActivity.Driving;
                    break;
                case "On Bicycle":
                    motion.UserEventActivity = UserEventActivity.Cycling;
                    break;
                case "On Foot":
                    motion.UserEventActivity = UserEventActivity.Walking;
                    break;
                case "Still":
                    motion.UserEventActivity = UserEventActivity.Stationary;
                    break;
                case "Tilting":
                    motion.UserEventActivity = UserEventActivity.None;
                    break;
            }

            // A missing "Confidence" extra reads as 0.
            motion.Confidence = intent.GetIntExtra("Confidence", 0);
            // Parsed with the current culture. A missing "UpdateTime" extra gives null, which
            // DateTime.Parse rejects with an exception, so that reading is never delivered.
            motion.UpdateTime = DateTime.Parse(intent.GetStringExtra("UpdateTime"));
            _monitor.ChangeReading(motion);
        }
    }
}
