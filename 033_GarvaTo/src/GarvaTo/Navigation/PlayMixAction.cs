/*
 * Deep link action that plays a mix identified by the link's ID, seeded with that single mix ID.
 * IsValidAsync builds the same mix and reports valid only when a playlist provider initialises it
 * with ErrorState.Success.
 */
using GarvaTo.Features.Extensions;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Exceptions;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Protocol;
using Nokia.Music.Types;

namespace GarvaTo.Navigation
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
            await _playerModel.PlayMix(GetMix(parameters));
        }

        public async Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            var mix = GetMix(parameters);
            var playlist = Mvx.Resolve<IPlaylistProviderFactory>().Build(mix.ToPlayable());
            await playlist.InitialiseAsync();
            return playlist.ErrorState == Features.Player.ErrorState.Success;
        }

        /// <summary>
        /// A fresh mix is built on each call, so Invoke and IsValidAsync never share an instance.
        /// </summary>
        private static Mix GetMix(INavigationParameters parameters)
        {
            return new Mix { Seeds = new SeedCollection(Seed.FromMixId(parameters.TryGetId()))};
        }
    }
}
