using System.Threading.Tasks;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Protocol;
using Nokia.Music.Types;

#if WINDOWS_PHONE
#endif

namespace Nokia.Music.Navigation
{
    public class PlaySharedMixAction : IDeepLinkAction
    {
        private readonly IInitiatePlayback _playerModel;

        public PlaySharedMixAction(IInitiatePlayback playerModel)
        {
            _playerModel = playerModel;
        }

        public async Task Invoke(INavigationParameters parameters)
        {
            var id = parameters.TryGetId();

            await _playerModel.PlayMix(new Mix { ShareId = id }, null);
        }

        public Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            return Task.FromResult(true);
        }
    }
}
