/*
 * Applies radio skip limits per territory and exposes the playback-error count, both stored
 * through the repository provider's Value. IsSkipEnabled reads the territory's skip data, resets
 * an expired skip period first, then compares the skip count with the allowed maximum. CanSkip and
 * GetPlayerControls both build on it, so calling either one can write that reset back.
 * IncrementSkipCount raises the count those checks read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Phone.BackgroundAudio;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Logging;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Models.Logging;

namespace Nokia.Media.AudioAgent.Core
{
    public class RadioRules : IPlaybackRules
    {
        private readonly IRadioDataRepositoryProvider _repositoryProvider;

        private readonly IMusicClientLogger _clientLogger;

        private Nokia.Utilities.Culture.IApplicationCulture _culture;

        public RadioRules(IRadioDataRepositoryProvider repositoryProvider, IMusicClientLogger clientLogger, IApplicationCulture culture)
        {
            _repositoryProvider = repositoryProvider;
            _clientLogger = clientLogger;
            _culture = culture;
        }

        public bool IsSkipEnabled()
        {
            IRadioSkipData skipData = _repositoryProvider.Value.FetchRadioSkipData(_culture.Territory);

            // With no skip data, or with MaxAllowedSkips at Int32.MaxValue, skips are unlimited,
            // so it returns true without touching the period.
            if (skipData != null && skipData.MaxAllowedSkips < Int32.MaxValue)
            {
                // The expiry check runs before the comparison so that a count from a finished
                // period does not block skipping. Example: with max 6 and count 6 in an expired
                // period, the count resets to 0 and the result is true.
                CheckSkipPeriodExpiry(skipData);

                Logger.Info(this, "Current skip count is {0}, max allowed is {1}", skipData.SkipCount, skipData.MaxAllowedSkips);
                return skipData.SkipCount < skipData.MaxAllowedSkips;
            }
            
            return true;
        }

        /// <summary>
        /// Does nothing while no skip period has started. Otherwise it resets and saves the data
        /// once the current UTC time passes the start plus SkipPeriodTicks.
        /// </summary>
        private void CheckSkipPeriodExpiry(IRadioSkipData skipData)
        {
            if (skipData.SkipPeriodStart != null)
            {
                // Starts at DateTime.MaxValue, so that if AddTicks overflows the period never
                // counts as expired.
                var skipPeriodExpiry = DateTime.MaxValue;

                // The log turns ticks into minutes: 36,000,000,000 ticks divided by 10,000,000 is
                // 3600 seconds, which divided by 60 is 60 minutes.
                Logger.Info(this, "CheckSkipPeriodExpiry: Skip period started at {0:u} and lasts for {1} minutes", skipData.SkipPeriodStart.Value, skipData.SkipPeriodTicks / TimeSpan.TicksPerSecond / (int)TimeSpan.FromMinutes(1).TotalSeconds);
                try
                {
                    skipPeriodExpiry = skipData.SkipPeriodStart.Value.AddTicks(skipData.SkipPeriodTicks);
                }
                catch (ArgumentOutOfRangeException exception)
                {
                    _clientLogger.LogAsync(exception, ClientLogCategory.KnownException, false, new Dictionary<string, string>
                    {
                        { "SkipPeriodStart", skipData.SkipPeriodStart.Value.ToString(CultureInfo.InvariantCulture) },
                        { "SkipPeriodTicks", skipData.SkipPeriodTicks.ToString(CultureInfo.InvariantCulture) }
                    }.ToArray());
                }

                // DateTime.CompareTo compares ticks and ignores Kind, so SkipPeriodStart is
                // measured against the UTC clock.
                if (DateTime.UtcNow.CompareTo(skipPeriodExpiry) > 0)
                {
                    Logger.Info(this, "Skip period expired, resetting skip data");

                    // Clearing the start as well keeps this check from running again until a new
                    // period start is stored.
                    skipData.SkipCount = 0;
                    skipData.SkipPeriodStart = null;

                    _repositoryProvider.Value.Update(skipData);
                }
            }
        }

        /// <summary>
        /// Both restriction flags are always true, whatever the skip data says.
        /// </summary>
        public bool IsSkipRestricted
        {
            get
            {
                return true;
            }
        }

        public bool IsSkipBackRestricted
        {
            get
            {
                return true;
            }
        }

        public bool CanSkip(IAudioTrack track)
        {
            // A null track may always skip.
            if (track == null)
            {
                return true;
            }

            // A track whose controls already include SkipNext can skip without reading skip data.
            // Otherwise IsSkipEnabled decides, which may save a period reset.
            return ((track.PlayerControls & EnabledPlayerControls.SkipNext) == EnabledPlayerControls.SkipNext) || IsSkipEnabled();
        }

        public int ConsecutivePlaybackErrorCount
        {
            get
            {
                // The getter passes false to the repository's count lookup, and the setter writes
                // the value straight back.
                return _repositoryProvider.Value.GetConsecutiveErrorCount(false);
            }
            set
            {
                _repositoryProvider.Value.SetConsecutiveErrorCount(value);
            }
        }

        public void IncrementSkipCount()
        {
            _repositoryProvider.Value.IncrementStationSkipCount(_culture.Territory);
        }

        public EnabledPlayerControls GetPlayerControls()
        {
            // Pause is always enabled; SkipNext is added only while IsSkipEnabled returns true.
            EnabledPlayerControls controls = (!IsSkipEnabled()) ? EnabledPlayerControls.Pause : (EnabledPlayerControls.Pause | EnabledPlayerControls.SkipNext);

            return controls;
        }
    }
}
