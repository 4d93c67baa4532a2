using System;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Converters;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Protocol;
using Nokia.Music.Types;

#if WINDOWS_PHONE
#endif

namespace Nokia.Music.Navigation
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

            await _playerModel.PlayMix(mix, null);
        }

        private static Mix GetMix(INavigationParameters parameters)
        {
            var artists = parameters.TryGet("Artists");
            if (string.IsNullOrEmpty(artists))
            {
                var ids = parameters.TryGet("ArtistIds").Split(new[] { ',', '{', '}', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var artistSeeds = ids.Select(Seed.FromArtistId).ToArray();

                return new Mix { Seeds = new SeedCollection(artistSeeds) };
            }
            else
            {
                var artistsEach = artists.Split(new[] { ',', '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
                var prettifier = new TitlecaseConverter();
                var artistsJoined = string.Join(", ", artistsEach);
                var prettyName = prettifier.Convert(artistsJoined, null, null, null) as string;

                var artistSeeds = artistsEach.Select(Seed.FromArtistName).ToArray();

                return new Mix { Seeds = new SeedCollection(artistSeeds), Name = prettyName };
            }
        }

        public async Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            var mix = GetMix(parameters);

            var provider = Cirrious.CrossCore.Mvx.Resolve<IPlaylistProviderFactory>()
                .Build(mix.ToPlayable());

            await provider.InitialiseAsync();

            return provider.ErrorState == ErrorState.None;
        }
    }
}
