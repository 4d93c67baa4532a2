/*
 * Playback control. Start takes a playable and returns a bool; play, pause, stop and both skips
 * are asynchronous. The current details, state and playable are exposed, with events for detail
 * and state changes. It takes a single error callback through a setter, and can restore, update
 * the play position, reset for a given playable, and say whether that playable is playing.
 */
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Playables;
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Player
{
    public interface IPlayer
    {
        IPlayerDetails PlayerDetails { get; }
        PlayerState PlayerState { get; }
        IPlayable CurrentPlayable { get; }

        event Action<IPlayerDetails> PlayerDetailsChanged;
        event Action<PlayerState> PlayerStateChanged;

        void SetOnErrorCallback(Action<ErrorServiceEventArgs> action);

        Task Stop();
        Task Pause();
        Task Play();
        Task SkipForward();
        Task SkipBackward();
        Task<bool> Start(IPlayable playable);

        Task ResetIfPlaying(IPlayable playable);


        bool IsPlaying(IPlayable playable);

        Task Restore();
        Task UpdatePlayPositionAsync();
    }
}
