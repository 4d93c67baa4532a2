/*
 * Forwards playback commands and state queries from the stub base class to an
 * AndroidPlaybackService, which it reaches only through a weak reference. Every public override
 * first resolves the service with SafeGetReference and acts only if that returns an instance. If
 * the service is gone, commands do nothing and queries return a fixed fallback value. The binder
 * keeps no state other than that reference and enforces no order among the calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// Each override in this class follows one pattern: resolve the service, then make a single
    /// call that passes the arguments through unchanged. The binder adds no validation or logic of
    /// its own, so any change in behaviour belongs in the service.
    /// </summary>
    public class BackgroundAudioBinder : Garvato.Droid.Backgroundaudio.IPlayerProcessStub
    {
        /// <summary>
        /// A weak reference lets the service be collected even while this binder is still held
        /// elsewhere. Once the target is gone, every method falls back to its no-op or default
        /// result.
        /// </summary>
        private WeakReference<AndroidPlaybackService> _serviceReference;

        /// <summary>
        /// The reference is fixed at construction and never replaced, so a binder serves one
        /// service instance for its whole life.
        /// </summary>
        public BackgroundAudioBinder(AndroidPlaybackService service)
        {
            _serviceReference = new WeakReference<AndroidPlaybackService>(service);
        }

        #region Public Methods

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void Pause()
        {
            // The local copy holds a strong reference for the rest of the method, so the service
            // cannot be collected between the null check and the call.
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.Pause();
            }
        }

        /// <summary>
        /// The optional offlineMix is passed through as given, null included.
        /// </summary>
        public override bool Launch(string playable, string offlineMix = null)
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                // The third argument is always false from this entry point, so callers through the
                // binder cannot choose that flag.
                return playbackService.Launch(playable, offlineMix, false);
            }

            // A false result covers two cases: the service rejected the launch, or the service no
            // longer exists. Callers cannot tell these apart.
            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void Play()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.Play();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void SkipBackward()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.SkipBackward();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void SkipForward()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.SkipForward();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void Stop()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.Stop();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void ReStart()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.ReStart();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override async void Restore()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                await playbackService.Restore();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void RegisterCallBack(Garvato.Droid.Backgroundaudio.IBackgroundAudioServiceCallback callback)
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.RegisterCallBack(callback);
            }   
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void UnregisterCallBack()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.UnregisterCallBack();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override long GetCurrentPlayPosition()
        {
            // Zero is both the fallback for a missing service and a valid position, so a zero
            // result does not prove the service is alive.
            long result = 0;

            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                result = playbackService.CurrentPlayPosition;
            }

            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override string GetCurrentLevels()
        {
            // This fallback is an empty string, while GetLogContent falls back to null. Callers
            // must handle each query's own default value.
            string result = string.Empty;

            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                // The service value is returned as is, so it may still be null if the service's
                // property yields null.
                result = playbackService.CurrentLevels;
            }

            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void RefreshAccountState()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.RefreshAccountState();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void RefreshConfiguration()
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.RefreshConfiguration();
            }            
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void RefreshPlaylistProvider(bool newSession = false)
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.RefreshPlaylistProvider(newSession);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override string GetLogContent()
        {
            // A null result here means either that the service is gone or that it had no log
            // content to return.
            string result = null; 

            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                result = playbackService.LogContent;
            }

            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void PrefetchPlaylist(string playlist)
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.PrefetchPlaylist(playlist);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppresses warnings about throwing only warning level exceptions across the IPC")]
        public override void SetSessionId(string sessionId)
        {
            var playbackService = this.SafeGetReference();
            if (playbackService != null)
            {
                playbackService.SetSessionId(sessionId);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This is the only way the public methods reach the service. It returns null rather than
        /// throwing when the target has been collected.
        /// </summary>
        private AndroidPlaybackService SafeGetReference()
        {
            AndroidPlaybackService playbackService;
            // The bool result of TryGetTarget is ignored. When the target is gone, the out
            // parameter is set to null, and that null is what callers check.
            _serviceReference.TryGetTarget(out playbackService);
            return playbackService;
        }

        #endregion
    }
}
