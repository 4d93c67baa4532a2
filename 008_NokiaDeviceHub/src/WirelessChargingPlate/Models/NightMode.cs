/*
 * Holds the plate's night-mode window and on/off flag and mirrors each change to the notification
 * device. IsActive tells whether the current time of day falls inside the window. While the mode
 * is enabled, a ten-second dispatcher timer re-raises IsActive so that bindings follow the clock.
 * Initialize loads the window and the flag from the device, but it prefers a start or end time
 * left in static fields by an instance that had no device; each such value is used once and then
 * cleared.
 */
using System;
using System.Windows.Threading;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.AppBLEDevices;


namespace Nokia.DeviceHub.WirelessChargingPlate.Models
{
    public class  NightMode : NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Static, so a time set on one instance without a device is picked up by the next
        /// Initialize on any instance.
        /// </summary>
        private static DateTime? _startTimeSetByPickerPage = null;
        private static DateTime? _endTimeSetByPickerPage = null;
        private DateTime _endTime;
        private bool _isEnabled;
        private MyrskyNotificationDevice _notificationDevice;
        private DateTime _startTime;
        private readonly DispatcherTimer _nightModeWatchDog;

        public NightMode(INotificationDevice notificationDevice)
        {
            // Null for other device types, in which case the time setters store to the static
            // fields instead of writing to the device.
            _notificationDevice = notificationDevice as MyrskyNotificationDevice;
            _nightModeWatchDog = new DispatcherTimer();
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    if (value)
                    {
                        _nightModeWatchDog.Interval = TimeSpan.FromSeconds(10);
                        // Removing before adding keeps a single Tick handler even if the timer is
                        // started again.
                        _nightModeWatchDog.Tick -= OnNightModeWatchDogTick;
                        _nightModeWatchDog.Tick += OnNightModeWatchDogTick;
                        _nightModeWatchDog.Start();
                    }
                    else
                    {
                        _nightModeWatchDog.Tick -= OnNightModeWatchDogTick;
                        _nightModeWatchDog.Stop();
                    }
                    
                    _isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                    OnPropertyChanged("IsActive");
                    if (_notificationDevice != null)
                    {
                        // The device write is not awaited, so the local flag changes before the
                        // device confirms.
                        _notificationDevice.SetNightModeStatusAsync(value);
                    }
                }
            }
        }
        private void OnNightModeWatchDogTick(object sender, EventArgs e)
        {
            DispatcherTimer watchDog = sender as DispatcherTimer;
            if(watchDog == null)
            {
                return;
            }
            // A tick arriving after the timer was stopped raises nothing.
            if(watchDog.IsEnabled)
            {
                OnPropertyChanged("IsActive"); 
            }
        }

        public bool IsActive
        {
            get
            {
                if (!IsEnabled)
                {
                    return false;
                }
                DateTime now = DateTime.Now;
                // Only the time of day is kept, placed on 0001-01-01 like the stored start and end
                // times.
                DateTime nowTime = new DateTime(1, 1, 1, now.Hour, now.Minute, now.Second, now.Millisecond);
                // A start later than the end means the window crosses midnight; with 22:00 to
                // 06:00, 23:30 is active through the first test and 12:00 is inactive.
                if (StartTime > EndTime)
                {
                    return nowTime >= StartTime
                        || nowTime <= EndTime;
                }
                // Both ends are inclusive; with 01:00 to 05:00, 03:00 and exactly 05:00 count as
                // active.
                return nowTime >= StartTime && nowTime <= EndTime;
            }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    if (_notificationDevice != null)
                    {
                        // The ticks become a TimeSpan, so a value of 22:00 on 0001-01-01 is sent
                        // as 22:00:00.
                        _notificationDevice.SetNightModeAsync(new TimeSpan(value.Ticks), TimeType.StartTime);
                    }
                    else
                    {
                        // Held until the next Initialize, which applies it and, through this
                        // setter, sends it to the device.
                        _startTimeSetByPickerPage = value;
                    }
                    OnPropertyChanged("StartTime");
                }
            }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    if (_notificationDevice != null)
                    {
                        _notificationDevice.SetNightModeAsync(new TimeSpan(value.Ticks), TimeType.EndTime);
                    }
                    else
                    {
                        _endTimeSetByPickerPage = value;
                    }
                    OnPropertyChanged("EndTime");
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _notificationDevice = null;
                if (_nightModeWatchDog != null)
                {
                    _nightModeWatchDog.Stop();
                }
            }
        }

        public void Initialize()
        {
            // Requires a notification device, since its stored times and flag are read here.
            StartTime = CheckAndGetTime(ref _startTimeSetByPickerPage,  _notificationDevice.NightModeStartTime.Ticks);
            EndTime = CheckAndGetTime(ref _endTimeSetByPickerPage, _notificationDevice.NightModeEndTime.Ticks);
            IsEnabled = _notificationDevice.IsNightModeEnabled;
        }

        private DateTime CheckAndGetTime(ref DateTime? pickerValue, long ticks)
        {
            DateTime currentValue;
            if (pickerValue != null)
            {
                currentValue = pickerValue.Value;
                pickerValue = null ;       // Just to make sure it is not used the second time
            }
            else
            {
                // Rebuilds a DateTime from the device's TimeSpan ticks; 22 hours of ticks gives
                // 22:00 on 0001-01-01.
                currentValue = new DateTime(ticks);
            }
            return currentValue;
        }
    }
}
