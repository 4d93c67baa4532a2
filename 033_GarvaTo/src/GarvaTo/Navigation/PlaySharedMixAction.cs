/*
 * Deep link action for a shared mix: the link's ID becomes the mix ShareId, with no seeds or name.
 * Validity is checked by initialising a playlist provider from the injected factory; Invoke plays
 * through PlayMix and then opens PlayerViewModel.
 */
using GarvaTo.Features.Extensions;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Playlists.PlaylistProviders;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Player;

namespace GarvaTo.Navigation
{
    public class PlaySharedMixAction : MvxNavigatingObject, IDeepLinkAction
    {
        private readonly IInitiatePlayback _playerModel;
        private readonly IPlaylistProviderFactory _playlistFactory;

        public PlaySharedMixAction(IInitiatePlayback playerModel, IPlaylistProviderFactory playlistFactory)
        {
            _playerModel = playerModel;
            _playlistFactory = playlistFactory;
        }

        public async Task Invoke(INavigationParameters parameters)
        {
            await _playerModel.PlayMix(GetMix(parameters));
            // Runs after PlayMix returns whichever branch it took, including the ones that only
            // show a dialog, and passes no navigation parameters.
            ShowViewModel<PlayerViewModel>();
        }

        public async Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            var playlist = _playlistFactory.Build(GetMix(parameters).ToPlayable());
            await playlist.InitialiseAsync();
            return playlist.ErrorState == Features.Player.ErrorState.Success;
        }

        private static Mix GetMix(INavigationParameters parameters)
        {
            var shareId = parameters.TryGetId();
            return new Mix { ShareId = shareId };
        }
    }
}
