/*
 * Maps the taste profile's play-me result to a TasteProfileState. It records in application
 * settings when a profile has once been found, so that a later failed retrieval can report whether
 * historic mixes exist.
 */
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Account.Taste
{
    public class TasteProfileCache : ITasteProfileCache
    {
        private readonly ITasteProfile _tasteProfile;
        private readonly IApplicationSettings _applicationSettings;
        public MixGroup RecommendedMixGroup { get; set; }
        public TasteProfileCache(IApplicationSettings applicationSettings, ITasteProfile tasteprofile)
        {
            _applicationSettings = applicationSettings;
            _tasteProfile = tasteprofile;
        }
        public async Task<TasteProfileState> GetProfileStateAsync()
        {
            var result = await _tasteProfile.GetPlayMeResult();
            var state = result.State;

            // On any error the fetched state is discarded, and the stored HasTasteProfile flag
            // alone decides which failure state is returned.
            if (result.Error != Player.ErrorState.None)
            {
                var hasProfile = this._applicationSettings.Value<bool>("HasTasteProfile");
                state = hasProfile ?
                    TasteProfileState.UnableToRetrieveProfile :
                    TasteProfileState.UnableToRetrieveAndNoHistoricMixes;
            }
            else if(result.State == TasteProfileState.HasProfile)
            {
                // The flag is only ever set to true here and nothing shown clears it.
                this._applicationSettings.PutValue("HasTasteProfile", true);
            }

            return state;
        }
    }
}
