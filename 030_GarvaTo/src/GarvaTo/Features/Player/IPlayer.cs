/*
 * Player contract. Callers start a playable, optionally with an offline mix, control playback, and
 * refresh position, level and sessions. They follow details and state through events, while errors
 * go to a single callback set through SetOnErrorCallback.
 */
using GarvaTo.Features.Errors;
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities;
namespace GarvaTo.Features.Player
{
    public interface IPlayer
    {
        IPlayerDetails PlayerDetails { get; }
        PlayerState PlayerState { get; }

        event Action<IPlayerDetails> PlayerDetailsChanged;
        event Action<PlayerState> PlayerStateChanged;

        void SetOnErrorCallback(Action<ErrorServiceEventArgs> action);

        Task Stop();
        Task Pause();
        Task Play();
        Task SkipForward();
        Task SkipBackward();
        /// <summary>
        /// Start reports its outcome as a bool, and the offline mix argument may be left out as
        /// null.
        /// </summary>
        Task<bool> Start(Features.Playables.IPlayable playable, Features.Playables.IPlayable offlineMix = null);
        Task ResetIfPlaying(Features.Playables.IPlayable playable);
        bool IsPlaying(Features.Playables.IPlayable playable);
        Task Restore();
        Task UpdatePlayPositionAsync();
        Task UpdateLevelAsync();
        Task ForceRefresh(bool newSession = false);
        event Action NewMixPlaybackStarted;
        void PrefetchPlaylist(Features.Playables.IPlayable playable);
        Features.Playables.IPlayable CurrentPlayable { get; }
        Nokia.Music.Types.Mix CurrentMix { get; }
        string CurrentMixId { get; }
        void SourceChanged();
    }
}
