/*
 * Process that runs playback. Launch takes a playable and returns a bool, and the transport
 * commands are asynchronous. The play position comes back as a long, while state changes and
 * errors arrive as events. It can also restore, refresh account state and return log content.
 */
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Playables;
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Player
{
    public interface IPlayerProcess
    {
        IPlayerDetails PlayerDetails { get; }
        IPlayable CurrentPlayable { get; }

        Task<bool> Launch(IPlayable playable);
        Task Stop();
        Task Pause();
        Task Play();
        Task SkipForward();
        Task SkipBackward();
        Task<long> GetCurrentPlayPosition();
        event Action<PlayerState> PlayerStateChanged;
        event Action<ErrorServiceEventArgs> ErrorOccured;

        Task Restore();

        Task RefreshAccountState();
        string GetLogContent();
    }
}
