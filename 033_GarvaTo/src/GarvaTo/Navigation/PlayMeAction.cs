/*
 * Deep link action that plays the user's personal mix, opening MainContainerViewModel if the
 * account step fails; it always reports itself as valid.
 */
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Strings;
using GarvaTo.Features.Protocol;
using GarvaTo.ViewModels;

namespace GarvaTo.Navigation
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
            await _playerModel.PlayMe(result => ShowViewModel<MainContainerViewModel>());
        }

        public Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            return Task.FromResult(true);
        }
    }
}
