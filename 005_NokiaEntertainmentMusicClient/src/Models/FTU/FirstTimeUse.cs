/*
 * Tracks whether the app is in first-time use through a timestamp stored in settings as ticks,
 * where a missing timestamp means first-time use. The constructor loads any stored value.
 * DisableIsFirstTimeUse sets the timestamp once, to the server UTC time, then raises change
 * notifications and saves it. Separately, when analytics is injected, a strict first-run time is
 * recorded under a second key and a FirstTimeUse analytics event is logged. That step runs on
 * every injection, but it writes only while the key is absent.
 */
using System;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.FTU
{
    internal sealed class FirstTimeUse : NotifyPropertyChangedBase, IFirstTimeUse
    {
        private readonly ISettingsService _settingsService;
        internal const string FirstUseTimestampKey = "FirstUseTimestamp";
        internal const string StrictFirstTimeUseKey = "StrictFirstTimeUse";
        private DateTime? _firstTimeUseTimestamp;
        private IMusicAnalytics _musicAnalytics;
        
        /// <summary>
        /// The setter also triggers the strict first-run check, because that check needs analytics
        /// and cannot run in the constructor.
        /// </summary>
        [Inject]
        public IMusicAnalytics MusicAnalytics
        {
            private get { return _musicAnalytics; }
            set
            {
                _musicAnalytics = value;
                CheckIfGenuineFirstTimeUse();
            }
        }
        
        public FirstTimeUse(IDispatcher dispatcher, ISettingsService settingsService)
            : base(dispatcher)
        {
            _settingsService = settingsService;
            _firstTimeUseTimestamp = GetFirstTimeUseTimeStamp();
        }

        public bool IsFirstTimeUse
        {
            get { return FirstTimeUseTimestamp == null; }
        }

        public DateTime? FirstTimeUseTimestamp
        {
            get
            {
                return _firstTimeUseTimestamp;
            }
            private set
            {
                // Assigning an equal value raises no notifications.
                if (value == _firstTimeUseTimestamp)
                {
                    return;
                }
                _firstTimeUseTimestamp = value;
                // Both properties are raised because IsFirstTimeUse is derived from the timestamp.
                OnPropertyChanged("FirstTimeUseTimestamp");
                OnPropertyChanged("IsFirstTimeUse");
            }
        }

        public void DisableIsFirstTimeUse()
        {
            // Once a timestamp exists, later calls leave the original one unchanged.
            if (!IsFirstTimeUse)
            {
                return;
            }
            FirstTimeUseTimestamp = ServerTime.UtcNow;
            Logger.Debug(this, "Assigning first time use as UTC: {0}", FirstTimeUseTimestamp);

            // Saved as Ticks; GetFirstTimeUseTimeStamp rebuilds it with new DateTime(ticks), which
            // has Kind Unspecified.
            _settingsService.Save(FirstUseTimestampKey, FirstTimeUseTimestamp.Value.Ticks);
        }

        private DateTime? GetFirstTimeUseTimeStamp()
        {
            DateTime? firstUsertTimestamp = null;
            if (_settingsService.ContainsKey(FirstUseTimestampKey))
            {
                var timestamp = _settingsService.Get<long>(FirstUseTimestampKey);
                // A stored value of zero is treated like a missing key, so the app still counts as
                // in first-time use.
                if (timestamp != 0)
                {
                    firstUsertTimestamp = new DateTime(timestamp);
                    Logger.Debug(this, "First time use was UTC: {0}", firstUsertTimestamp);
                }
            }
            return firstUsertTimestamp;
        }

        private void CheckIfGenuineFirstTimeUse()
        {
            // Only the key's presence is checked; its stored value is never read here.
            if (!_settingsService.ContainsKey(StrictFirstTimeUseKey))
            {
                DateTime now = ServerTime.UtcNow;
                Logger.Debug(this, "Assigning strict first time use as UTC: {0}", now);

                _settingsService.Save(StrictFirstTimeUseKey, now.Ticks);
                
                MusicAnalytics.LogAction(AnalyticsEventType.FirstTimeUse, now.ToString(), false);
            }
        }
    }
}
