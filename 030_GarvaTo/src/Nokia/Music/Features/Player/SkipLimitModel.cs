/*
 * Decides whether the skip control should be restricted. Skipping is restricted when the current
 * item is an advert, when the number of skips recorded since now minus the configured period has
 * reached the configured maximum, or while the caller has IsSkipping set. Both limits are read
 * from the store configuration's skip settings on every query. Missing settings give an unlimited
 * maximum and a zero period. RecordSkip and ResetSkips write to the same data context that the
 * skip count is read from.
 */
using System;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Player
{
    /// <summary>
    /// Used to determine if the skip button should be displayed or hided in the ui.
    /// This is not related to pause/play seekable/unseekable
    /// </summary>
    public sealed class SkipLimitModel : ISkipLimitModel
    {
        private readonly ICurrentStoreConfiguration _config;
        private readonly IMusicDataContext _musicDataContext;

        public SkipLimitModel(IMusicDataContext musicDataContext, ICurrentStoreConfiguration config)
        {
            _musicDataContext = musicDataContext;
            _config = config;
        }

        public int AllowedSkips
        {
            get { return GetMaxAllowedSkipsFromConfiguration(); }
        }

        public bool IsSkipping { get; set; }

        public bool IsSkipRestricted(IPlayerDetailsBase playerDetails)
        {
            bool isAdvert = playerDetails.Advert != null;
            // The advert check comes first and the operators short-circuit, so an advert never
            // triggers the skip-count query. For example, with 6 allowed skips and 6 already in
            // the period, HasSkipsRemaining is false, so the result is true.
            return isAdvert || !HasSkipsRemaining || IsSkipping;
        }

        public bool HasSkipsRemaining
        {
            // Strict less-than, so 5 skips against 6 allowed leaves one more, but 6 against 6
            // leaves none.
            get { return SkipsWithinSkipPeriod < AllowedSkips; }
        }

        private int SkipsWithinSkipPeriod
        {
            get
            {
                var skipPeriod = GetSkipPeriodFromConfiguration();
                // The window is measured back from the current UTC time, so old skips drop out as
                // the period rolls forward.
                var timeStart = DateTime.UtcNow.Subtract(skipPeriod);
                var skipCount = _musicDataContext.FetchNumberOfSkipsSince(timeStart);
                
                Logger.Info(this, "Skips within period ({0} hour): {1}/{2}", 
                    skipPeriod.Hours, skipCount, AllowedSkips);
                
                return skipCount;
            }
        }

        public void RecordSkip()
        {
            _musicDataContext.RecordGarvaToSkip();
        }

        public void ResetSkips()
        {
            _musicDataContext.ResetSkips();
        }

        private int GetMaxAllowedSkipsFromConfiguration()
        {
            var skipConfig = GetSkipSettings();
            // With no settings, int.MaxValue keeps HasSkipsRemaining true for any realistic skip
            // count.
            return skipConfig == null ? int.MaxValue : skipConfig.MaxAllowed;
        }

        private TimeSpan GetSkipPeriodFromConfiguration()
        {
            var skipConfig = GetSkipSettings();
            return skipConfig == null ? TimeSpan.Zero : skipConfig.SkipPeriod;
        }

        private Nokia.Music.Private.Types.Config.SkipSettings GetSkipSettings()
        {
            return _config.SkipSettings;
        }
    }
}
