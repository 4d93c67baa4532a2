/*
 * Exposes the playback service through the player process stub: each overridden call looks up the
 * AndroidPlaybackService through a weak reference and forwards to it. Because the reference is
 * weak, the binder alone does not keep the service alive. Once the service has been collected,
 * commands become no-ops and queries fall back to defaults: false, 0, an empty string or null.
 * Callback registration goes through the same path, so a callback registered after the service is
 * gone is dropped.
 */
using System;
using Garvato.Droid.Backgroundaudio;
using GarvaTo.Droid.BackgroundAudio.Services;
using IPlayerProcessProxyStub = Garvato.Droid.Backgroundaudio.IPlayerProcessProxyStub;

namespace GarvaTo.Droid.BackgroundAudio.ProxyBinders
{
    public class BackgroundAudioProxyBinder : IPlayerProcessProxyStub
    {
        /// <summary>
        /// Set only in the constructor; the target can vanish at any time, so every member re-reads
        /// it instead of caching the service.
        /// </summary>
        private readonly WeakReference<AndroidPlaybackService> _serviceReference;

        public BackgroundAudioProxyBinder(AndroidPlaybackService service)
        {
            _serviceReference = new WeakReference<AndroidPlaybackService>(service);
        }

        public override void Pause()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.Pause();
            }
        }

        public override bool Launch(string playable, string offlineMix = null)
        {
            AndroidPlaybackService service = SafeGetReference();
            // Short-circuits to false when there is no service; this path always passes false as
            // the third argument.
            return service != null && service.Launch(playable, offlineMix, false);
        }

        public override void Play()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.Play();
            }
        }

        public override void SkipBackward()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.SkipBackward();
            }
        }

        public override void SkipForward()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.SkipForward();
            }
        }

        public override void Stop()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.Stop();
            }
        }

        public override void ReStart()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.ReStart();
            }
        }

        /// <summary>
        /// Being async void, the stub call returns to its caller at the first await, before the
        /// restore has finished, and the caller gets no task to wait on.
        /// </summary>
        public override async void Restore()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                await service.Restore();
            }
        }

        public override void RegisterCallBack(IPlayerProcessProxyCallback callback)
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.RegisterCallBack(callback);
            }
        }

        public override void UnregisterCallBack()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.UnregisterCallBack();
            }
        }

        public override long GetCurrentPlayPosition()
        {
            // Starts at 0, so a missing service reports position 0.
            long playPosition = 0;
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                playPosition = service.CurrentPlayPosition;
            }
            return playPosition;
        }

        public override string GetCurrentLevels()
        {
            // Falls back to an empty string, while GetLogContent below falls back to null, so
            // callers see different defaults for these two text queries.
            string currentLevelsText = string.Empty;
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                currentLevelsText = service.CurrentLevels;
            }
            return currentLevelsText;
        }

        public override void RefreshAccountState()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.RefreshAccountState();
            }
        }

        public override void RefreshConfiguration()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.RefreshConfiguration();
            }
        }

        public override void RefreshPlaylistProvider(bool newSession = false)
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.RefreshPlaylistProvider(newSession);
            }
        }

        public override string GetLogContent()
        {
            string logContent = null;
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                logContent = service.LogContent;
            }
            return logContent;
        }

        public override void PrefetchPlaylist(string playlist)
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.PrefetchPlaylist(playlist);
            }
        }

        public override void SourceChanged()
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.SourceChanged();
            }
        }

        /// <summary>
        /// The session id is dropped silently if the service has already been collected.
        /// </summary>
        public override void SetSessionId(string sessionId)
        {
            AndroidPlaybackService service = SafeGetReference();
            if (service != null)
            {
                service.SetSessionId(sessionId);
            }
        }

        /// <summary>
        /// TryGetTarget leaves the out value null when the target is gone, so each caller only
        /// needs a null check.
        /// </summary>
        private AndroidPlaybackService SafeGetReference()
        {
            AndroidPlaybackService service;
            _serviceReference.TryGetTarget(out service);
            return service;
        }
    }
}
