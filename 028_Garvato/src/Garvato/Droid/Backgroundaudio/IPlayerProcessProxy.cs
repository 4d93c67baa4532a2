/*
 * Binder-style interfaces, both extending Android's IInterface, for driving a player across a
 * process boundary. IPlayerProcessProxy carries commands and queries: launch, transport control,
 * position, levels, log content and refresh requests. IPlayerProcessProxyCallback carries
 * notifications back, with player state, error type and bpm as ints and other details as strings.
 */
using System;
using Android.OS;
using Android.Runtime;

namespace Garvato.Droid.Backgroundaudio
{
    public interface IPlayerProcessProxy : IInterface, IJavaObject, IDisposable
    {
        bool Launch(string playable, string offlineMix);
        void Play();
        void Pause();
        void Stop();
        void SkipForward();
        void SkipBackward();
        void ReStart();
        void Restore();
        void RegisterCallBack(IPlayerProcessProxyCallback callback);
        /// <summary>
        /// UnregisterCallBack takes no argument, so callers cannot name which registered callback
        /// to drop.
        /// </summary>
        void UnregisterCallBack();
        long GetCurrentPlayPosition();
        string GetCurrentLevels();
        void RefreshAccountState();
        void RefreshConfiguration();
        void RefreshPlaylistProvider(bool newSessions);
        string GetLogContent();
        void SetSessionId(string sessionId);
        void PrefetchPlaylist(string playable);
        void SourceChanged();
    }

    public interface IPlayerProcessProxyCallback : IInterface, IJavaObject, IDisposable
    {
        void NotifyPlayerStateChanged(int state);
        void NotifyNextTrackArtworkChanged(string json);
        void NotifySwappedToOfflineMix();
        void NotifyPlayerDetailsChanged(string json);
        void NotifyPlayerPlayable(string json);
        void NotifyError(int errorType, string errorCode, bool isFatal);
        void NotifyBpmChanged(int bpm);
    }
}
