/*
 * Deep link action that builds a mix from artist names or artist IDs in the link parameters and
 * plays it through PlayMix. Names take priority: only when the "Artists" value is null or empty is
 * "ArtistIds" read. IsValidAsync builds the same mix and reports whether a playlist provider can
 * initialise it without error.
 */
using GarvaTo.Features.Extensions;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using GarvaTo.Converters;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Protocol;
using Nokia.Music.Types;

namespace GarvaTo.Navigation
{
    public class PlayArtistMixAction : IDeepLinkAction
    {
        private readonly IInitiatePlayback _playerModel;

        public PlayArtistMixAction(IInitiatePlayback playerModel)
        {
            _playerModel = playerModel;
        }

        public async Task Invoke(INavigationParameters parameters)
        {
            var mix = GetMix(parameters);
            await _playerModel.PlayMix(mix);
        }

        private static Mix GetMix(INavigationParameters parameters)
        {
            var artistNames = parameters.TryGet("Artists");
            if (string.IsNullOrEmpty(artistNames))
            {
                var joinedArtistIds = parameters.TryGet("ArtistIds");
                // IDs may arrive wrapped in braces or joined by commas, spaces or ampersands;
                // empty pieces are dropped, so "{12, 34}" gives seeds for "12" and "34". No name
                // is set on this mix.
                var artistIds = joinedArtistIds.Split(new [] { ',', '{', '}', ' ', '&' }, System.StringSplitOptions.RemoveEmptyEntries);
                var seedsFromIds = artistIds.Select(Seed.FromArtistId).ToArray();
                return new Mix { Seeds = new SeedCollection(seedsFromIds) };
            }
            else
            {
                // Spaces are not separators here, so a multi-word name stays whole: "{a b,c}"
                // gives "a b" and "c", joined as "a b, c" before title-casing to form the mix
                // name.
                var artists = artistNames.Split(new[] { ',', '{', '}' }, System.StringSplitOptions.RemoveEmptyEntries);
                var titlecaseConverter = new TitlecaseConverter();
                var joinedArtists = string.Join(", ", artists);
                var artistString = titlecaseConverter.Convert(joinedArtists, null, null, null) as string;
                var seedsFromNames = artists.Select(Seed.FromArtistName).ToArray();
                return new Mix { Seeds = new SeedCollection(seedsFromNames), Name = artistString };
            }
        }

        public async Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            var mix = GetMix(parameters);
            // The provider is resolved from the container at call time and initialised purely to
            // test the mix; only ErrorState.Success counts as valid.
            var playlist = Mvx.Resolve<IPlaylistProviderFactory>().Build(mix.ToPlayable());
            await playlist.InitialiseAsync();
            return playlist.ErrorState == Features.Player.ErrorState.Success;
        }
    }
}
