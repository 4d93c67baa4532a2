using System;
using Nokia.Music.Converters;
using System.Threading.Tasks;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Protocol;
using Nokia.Music.Types;

#if WINDOWS_PHONE
#endif

namespace Nokia.Music.Navigation
{
    public class PlayMixAction : IDeepLinkAction
    {
        private readonly IInitiatePlayback _playerModel;

        public PlayMixAction(IInitiatePlayback playerModel)
        {
            _playerModel = playerModel;
        }

        public async Task Invoke(INavigationParameters parameters)
        {
            var mix = GetMix(parameters);

            await _playerModel.PlayMix(mix, null);
        }

        public async Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            var mix = GetMix(parameters);

            var provider = Cirrious.CrossCore.Mvx.Resolve<IPlaylistProviderFactory>()
                .Build(mix.ToPlayable());

            await provider.InitialiseAsync();

            return provider.ErrorState == ErrorState.None;
        }

        private static Mix GetMix(INavigationParameters parameters)
        {
            return new Mix { Seeds = new SeedCollection(new[] { Seed.FromMixId(parameters.TryGetId()) }) };
        }
    }
}
