using GarvaTo.Features.Environment;
using Nokia.Music.Private.Types.Config;

namespace GarvaTo.Features.Player
{
    /// <summary>
    ///     Provides a viewModel for accessing the current track save limit.
    /// </summary>
    public sealed class TrackSaveLimitModel : ITrackSaveLimitModel
    {
        private readonly ICurrentStoreConfiguration _config;

        /// <summary>
        ///     Initializes a new instance of <see cref="TrackSaveLimitModel" />.
        /// </summary>
        /// <param name="config">Current store configuration.</param>
        public TrackSaveLimitModel(ICurrentStoreConfiguration config)
        {
            this._config = config;
        }

        /// <inheritdoc/>
        public bool IsUnlimitedTrackSaveAllowed
        {
            get { return this.GetUnlimitedTrackSave(); }
        }

        /// <inheritdoc/>
        public bool IsTrackSaveAllowed
        {
            get { return this.GetTrackSaveAllowed(); }
        }

        /// <inheritdoc/>
        public int TrackSaveLimit
        {
            get { return this.GetMaxTrackSaveLimit(); }
        }

        /// <summary>
        ///     Gets a flag indicating whether track saving is now allowed.
        /// </summary>
        /// <returns>True, if track saving is allowed, otherwise false.</returns>
        private bool GetTrackSaveAllowed()
        {
            // Missing store settings mean no saving at all; the three getters all treat null that
            // way.
            var settings = this.GetTrackSaveSettings();

            if (settings == null)
            {
                return false;
            }

            // Saving is allowed with the unlimited flag or any positive cap; a cap of 0 or below
            // without the flag blocks it.
            return settings.UnlimitedTrackSaveAllowed || (settings.MaxTracksAllowed > 0);
        }

        /// <summary>
        ///     Gets a flag indicating whether unlimited track saving is allowed.
        /// </summary>
        /// <returns>True, if unlimited track saving is allowed, otherwise false.</returns>
        private bool GetUnlimitedTrackSave()
        {
            var settings = this.GetTrackSaveSettings();

            if (settings == null)
            {
                return false;
            }

            return settings.UnlimitedTrackSaveAllowed;
        }

        /// <summary>
        ///     Gets the maximum number of tracks allowed to be saved.
        /// </summary>
        /// <returns>The maximum number of tacks the user is allowed to save.</returns>
        private int GetMaxTrackSaveLimit()
        {
            var settings = this.GetTrackSaveSettings();

            if (settings == null)
            {
                return 0;
            }

            // This cap may be non-zero even when unlimited saving is set; callers should check
            // IsUnlimitedTrackSaveAllowed first.
            return settings.MaxTracksAllowed;
        }

        /// <summary>
        ///     Gets the <see cref="TrackSaveSettings"/> from the current store configuration.
        /// </summary>
        /// <returns>The track save settings.</returns>
        private TrackSaveSettings GetTrackSaveSettings()
        {
            // Settings are read fresh on every property access, so a change in store configuration
            // shows without rebuilding this model.
            return this._config.TrackSaveSettings;
        }
    }
}
