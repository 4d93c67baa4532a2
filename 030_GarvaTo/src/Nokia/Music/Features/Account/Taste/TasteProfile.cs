/*
 * Tracks whether the user has a taste profile, caching a true value in memory and persisting
 * changes in the application settings under HasTasteProfile. FavouritiZer calls ProfileCreated
 * when an artist like is toggled and reads HasProfile before loading likes.
 */
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Taste;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Account.Taste
{
    public class TasteProfile : ISetTasteProfile, ITasteProfile
    {
        private readonly IApplicationSettings _applicationSettings;
        private bool _hasProfile;
        public MixGroup RecommendedMixGroup { get; set; }
       
        public TasteProfile(IApplicationSettings applicationSettings)
        {
            _applicationSettings = applicationSettings;
        }

        public bool HasProfile
        {
            get
            {
                // Only true is cached; while the value is false, each read goes back to settings,
                // so a true written there is picked up on the next read.
                if (_hasProfile) return true;
                return _hasProfile = _applicationSettings.Value<bool>(
                    ApplicationSettingsKeys.HasTasteProfile);
            }
            set
            {
                // The value is written to settings only when it differs from the current value.
                if (HasProfile != value)
                {
                    _hasProfile = value;
                    _applicationSettings.PutValue(ApplicationSettingsKeys.HasTasteProfile, value);
                }
            }
        }

        public void SetDefaultProfileState(bool hasProfile)
        {
            HasProfile = hasProfile;
        }

        public void ProfileCreated()
        {
            HasProfile = true;
        }
    }
}
