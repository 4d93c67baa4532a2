/*
 * Decides whether the user may skip tracks by counting skips stored in the music data context over
 * a rolling time window. The window length and the maximum skips both come from the store
 * configuration and are read again on every access, so a configuration change applies at once.
 * When the configuration can announce changes, its updates are passed on through
 * SkipConfigUpdated.
 */
using System;
using GarvaTo.Features.Environment;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Config;

namespace GarvaTo.Features.Player
{
    public sealed class SkipLimitModel : ISkipLimitModel
    {
        private readonly ICurrentStoreConfiguration _config;
        private readonly IMusicDataContext _musicDataContext;

        /// <summary>
        /// Backing delegate for SkipConfigUpdated, so that the add accessor can check subscribers
        /// before adding.
        /// </summary>
        private event EventHandler _skipConfigUpdated;

        public SkipLimitModel(IMusicDataContext musicDataContext, ICurrentStoreConfiguration config)
        {
            _musicDataContext = musicDataContext;
            _config = config;
            SubscribeToConfigChanges();
        }

        public event EventHandler SkipConfigUpdated
        {
            add
            {
                // Each handler is passed to EventAssert before it is added.
                EventAssert.AssertForMultipleSubscriptions(value, _skipConfigUpdated);
                _skipConfigUpdated += value;
            }
            remove { _skipConfigUpdated -= value; }
        }

        public int AllowedSkips
        {
            // Not cached: every read goes back to the configuration.
            get { return GetMaxAllowedSkipsFromConfiguration(); }
        }

        public bool IsSkipping { get; set; }

        public bool IsSkipRestricted(IPlayerDetails playerDetails)
        {
            // Skipping is blocked while an advert is present, once the allowance is used up, or
            // while a skip is already in progress.
            return playerDetails.Advert != null
                   || !HasSkipsRemaining
                   || IsSkipping;
        }

        public bool HasSkipsRemaining
        {
            // With MaxAllowed 6, five skips in the window leave this true and six make it false.
            get { return SkipsWithinSkipPeriod < AllowedSkips; }
        }

        public int SkipsRemaining
        {
            // With MaxAllowed 6 and four skips counted, 2 skips remain.
            get { return AllowedSkips - SkipsWithinSkipPeriod; }
        }

        private int SkipsWithinSkipPeriod
        {
            get
            {
                var skipPeriod = GetSkipPeriodFromConfiguration();
                // With a 24-hour period, only skips recorded within the last 24 hours are counted;
                // a zero period counts only skips from now on.
                var since = DateTime.UtcNow.Subtract(skipPeriod);
                var skips = _musicDataContext.FetchNumberOfSkipsSince(since);
                // Only the hours part of the period is logged, so a 90-minute period shows as 1.
                Logger.Info(this, "Skips within period ({0} hour): {1}/{2}", skipPeriod.Hours, skips, AllowedSkips);
                return skips;
            }
        }

        public void RecordSkip()
        {
            _musicDataContext.RecordGarvaToSkip();
        }

        public void ResetSkips()
        {
            // The stored skips are cleared only when the current window holds at least one skip.
            if (SkipsWithinSkipPeriod > 0)
            {
                _musicDataContext.ResetSkips();
            }
        }

        private int GetMaxAllowedSkipsFromConfiguration()
        {
            var skipCfg = GetSkipSettings();

            // Attempts to return one of the config values, default when not found
            return skipCfg == null ? int.MaxValue : skipCfg.MaxAllowed;
        }

        private TimeSpan GetSkipPeriodFromConfiguration()
        {
            var skipCfg = GetSkipSettings();

            return skipCfg == null ? TimeSpan.Zero : skipCfg.SkipPeriod;
        }

        private SkipSettings GetSkipSettings()
        {
            return _config.SkipSettings;
        }

        private void SubscribeToConfigChanges()
        {
            // Change notifications are only wired up when the configuration object also implements
            // IChangeStoreConfiguration; otherwise SkipConfigUpdated never fires.
            var configChanged = _config as IChangeStoreConfiguration;
            if (configChanged != null)
            {
                configChanged.ConfigurationUpdated += OnConfigUpdated;
            }
        }

        private void OnConfigUpdated(object sender, bool configWasUpdatedInSession)
        {
            var eventTrigger = _skipConfigUpdated;
            if (eventTrigger != null)
            {
                // Raised on every configuration update, whether or not it happened in the current
                // session, and with null event args.
                eventTrigger(this, null);
            }
        }
    }
}
