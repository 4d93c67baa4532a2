/*
 * Player process contract that mirrors IPlayer's controls. It adds launching, restarting, reading
 * position and levels as raw values, refreshing account state and configuration, and returning log
 * content. Errors arrive through the ErrorOccured event.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Errors;
namespace GarvaTo.Features.Player
{
    public interface IPlayerProcess
    {
        IPlayerDetails PlayerDetails { get; }
        Task<bool> Launch(Features.Playables.IPlayable playable, Features.Playables.IPlayable offlineMix = null);
        Task Stop();
        /// <summary>
        /// autoPause defaults to false when omitted.
        /// </summary>
        Task Pause(bool autoPause = false);
        Task Play();
        Task SkipForward();
        Task SkipBackward();
        Task ReStart();
        /// <summary>
        /// The position comes back as a long and the levels as a string, whereas IPlayerDetails
        /// exposes them as a TimeSpan and floats.
        /// </summary>
        Task<long> GetCurrentPlayPosition();
        Task<string> GetCurrentLevels();
        event Action<PlayerState> PlayerStateChanged;
        event Action<ErrorServiceEventArgs> ErrorOccured;
        Task Restore();
        Task RefreshAccountState();
        Task RefreshConfiguration();
        string GetLogContent();
        Task ForceRefresh(bool newSession = false);
        void PrefetchPlaylist(Features.Playables.IPlayable playable);
        Features.Playables.IPlayable CurrentPlayable { get; }
        void SourceChanged();
    }
}
