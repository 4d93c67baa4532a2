using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Nokia_DeviceHub_BackgroundTasks;
using System;

namespace Nokia.DeviceHub.AppBLEDevices
{
    /// <summary>
    /// Implementation of interface <see cref="INotificationNightMode"/> for WP application.
    /// </summary>
    public class NotificationNightMode : DHObject, INotificationNightMode
    {
        /// <summary>
        /// Separates start and end in ToString, e.g. "22:00;07:00".
        /// </summary>
        private const string StartEndLimiter = ";";

        private bool isNightModeOn;

        private TimeSpan start;

        private TimeSpan end;
        
        private ITimeService timeService;

        private INightMode nightMode;

        /// <summary>
        /// Initializes a new instance of NotificationNightMode class.
        /// </summary>
        public NotificationNightMode()
        {
            // Starts at 00:00 to 00:00, matching the zero default values of start and end.
            this.timeService = new TimeService();
            this.nightMode = new NightMode(this.timeService);
            this.nightMode.StartTime = new DHTime(0, 0);
            this.nightMode.EndTime = new DHTime(0, 0);
        }

        /// <summary>
        /// Initializes a new instance of NotificationNightMode class.
        /// </summary>
        /// <param name="time">Reference to ITimeService.</param>
        /// <param name="nightMode">Reference to <see cref="INightMode"/>.</param>
        public NotificationNightMode(ITimeService time, INightMode nightMode)
        {
            this.nightMode = nightMode;
            this.timeService = time;
        }
     
        /// <summary>
        /// Gets or sets the time after which night mode is turned on.
        /// </summary>
        public TimeSpan StartTime
        {
            get
            {
                return this.start;
            }

            set
            {
                // Re-evaluates only when the value actually changes, so setting the same time
                // again does not recompute IsInNightMode.
                if (this.SetProperty(ref this.start, value, nameof(this.StartTime)))
                {
                    this.EvaluateNightMode();
                }
            }
        }
  
        /// <summary>
        /// Gets or sets the time after which night mode is turned off.
        /// </summary>
        public TimeSpan EndTime
        {
            get
            {
                return this.end;
            }

            set
            {
                if (this.SetProperty(ref this.end, value, nameof(this.EndTime)))
                {
                    this.EvaluateNightMode();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether night mode is turned on.
        /// </summary>
        public bool IsInNightMode
        {
            get
            {
                return this.isNightModeOn;
            }

            private set
            {
                this.SetProperty(ref this.isNightModeOn, value, nameof(this.IsInNightMode));
            }
        }

        /// <summary>
        /// Method loads state of notification night mode from string.
        /// </summary>
        /// <param name="nightModeStr">String containing time of start and end.</param>
        public void LoadFromString(string nightModeStr)
        {
            this.nightMode = this.timeService.GetNightModeFromString(nightModeStr);
            // Reads both times before setting either property, because each setter copies start
            // and end back into this.nightMode and would otherwise overwrite the time not yet
            // read.
            TimeSpan start = this.nightMode.StartTime.ToTimeSpan();
            TimeSpan end = this.nightMode.EndTime.ToTimeSpan();
            this.StartTime = start;
            this.EndTime = end;         
        }

        /// <summary>
        /// Returns string of start and end time.
        /// </summary>
        /// <returns>String of start and end time.</returns>
        public override string ToString()
        {
            // Each time is cut to hours and minutes; a span of a day or more gives "00:00".
            return this.start.ToShortTimeString() + StartEndLimiter + this.end.ToShortTimeString();
        }

        /// <summary>
        /// Copies only hours and minutes; days and seconds of the span are dropped.
        /// </summary>
        private void SetTime(TimeSpan timeStruct, ITime time)
        {
            time.Hours = (uint)timeStruct.Hours;
            time.Minutes = (uint)timeStruct.Minutes;
        }

        private void EvaluateNightMode()
        {
            this.SetTime(this.start, this.nightMode.StartTime);
            this.SetTime(this.end, this.nightMode.EndTime);
            // The active state is taken from the shared night mode object each time either end of
            // the range changes.
            this.IsInNightMode = this.nightMode.IsNightMode();
        }
    }
}
