/*
 * Deep-link action that starts playback through the injected IInitiatePlayback.PlayMe. It passes a
 * callback that shows AppStartupViewModel, and IsValidAsync accepts every parameter set unchecked.
 */
using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Playlists.PlaylistProviders;
using Nokia.Music.Features.Protocol;
using Nokia.Music.Features.Types.Dialog;
using Nokia.Music.Types;
using Nokia.Music.ViewModels;

namespace Nokia.Music.Navigation
{
    public class PlayMeAction : MvxNavigatingObject, IDeepLinkAction
    {
        private readonly IInitiatePlayback _playerModel;
        
        public PlayMeAction(IInitiatePlayback playerModel)
        {
            _playerModel = playerModel;
        }

        public async Task Invoke(INavigationParameters parameters)
        {
            // The MessageBoxResult is ignored, so any dialog outcome leads to the same navigation.
            Action<MessageBoxResult> navigateToLogin = res =>
            {
                ShowViewModel<AppStartupViewModel>();
            };

            await _playerModel.PlayMe(navigateToLogin);
        }
        
        public Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            return Task.FromResult(true);
        }
    }
}
