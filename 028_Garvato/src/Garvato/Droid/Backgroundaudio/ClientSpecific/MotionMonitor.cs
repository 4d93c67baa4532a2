using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using GarvaTo.Features;
using GarvaTo.Features.MotionMonitor;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    /// <summary>
    /// The user's current activity as Play services' activity recognition reports it:
    /// ActivityRecognitionService broadcasts each detection, and the latest one is the current
    /// reading. There is no reading until the first detection has arrived.
    /// </summary>
    public class MotionMonitor : InitialisableLockBase, IMotionMonitor
    {
        private const string ActivityRecognitionAction = "ActivityDetection.ActivityRecognitionData";

        private MotionReading _reading;
        private ReadingReceiver _receiver;

        public MotionMonitor(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        public async Task<MotionReading> GetCurrentReadingAsync()
        {
            await InitialiseAsync();
            return _reading;
        }

        public async Task<bool> IsSupportedAsync()
        {
            await InitialiseAsync();
            return _receiver != null;
        }

        protected override Task<bool> InitialiseCore()
        {
            _receiver = new ReadingReceiver(this);
            Application.Context.RegisterReceiver(_receiver, new IntentFilter(ActivityRecognitionAction));
            return Task.FromResult(true);
        }

        private void ChangeReading(MotionReading reading)
        {
            _reading = reading;
        }

        private sealed class ReadingReceiver : BroadcastReceiver
        {
            private readonly MotionMonitor _monitor;

            public ReadingReceiver(MotionMonitor monitor)
            {
                _monitor = monitor;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                var reading = new MotionReading();
                switch (intent.GetStringExtra("Activity"))
                {
                    case "In Vehicle":
                        reading.UserEventActivity = UserEventActivity.MovingInVehicle;
                        break;
                    case "On Bicycle":
                        reading.UserEventActivity = UserEventActivity.MovingOnBicycle;
                        break;
                    case "On Foot":
                        reading.UserEventActivity = UserEventActivity.MovingOnFoot;
                        break;
                    case "Still":
                        reading.UserEventActivity = UserEventActivity.Stationary;
                        break;
                    default:
                        reading.UserEventActivity = UserEventActivity.None;
                        break;
                }

                reading.Confidence = intent.GetIntExtra("Confidence", 0);
                DateTime updateTime;
                reading.UpdateTime = DateTime.TryParse(intent.GetStringExtra("UpdateTime"), CultureInfo.CurrentCulture, DateTimeStyles.None, out updateTime) ? updateTime : DateTime.Now;
                _monitor.ChangeReading(reading);
            }
        }
    }
}
