/*
 * Implements the IPlayerProcessStub contract by forwarding each call to a
 * BackgroundAudioController that is reachable only through a weak reference. Every method resolves
 * that reference first. Once the controller has been collected, the void calls do nothing, Launch
 * returns false, GetCurrentPlayPosition returns 0 and GetLogContent returns null. This binder
 * therefore never keeps the controller alive on its own.
 */
using System;

namespace Nokia.Music.Droid.Backgroundaudio
{
    public class BackgroundAudioBinder : IPlayerProcessStub
    {
        /// <summary>
        /// Weak, so holding this binder does not keep the controller reachable, and every call has
        /// to cope with a collected target.
        /// </summary>
        private readonly WeakReference<BackgroundAudioController> _serviceReference;

        public BackgroundAudioBinder(BackgroundAudioController service)
        {
            _serviceReference = new WeakReference<BackgroundAudioController>(service);
        }
        #region Overriden IPlayerProcessStub methods
        public override bool Launch(string playable)
        {
            var service = SafeGetReference();
            // The && short-circuits, so Launch is only called on a live controller; otherwise
            // false goes back to the caller.
            return service != null && service.Launch(playable);
        }

        /// <summary>
        /// The override is void, so the task from the awaited Restore is not returned, and callers
        /// such as OnTransact may get control back before the restore finishes.
        /// </summary>
        public async override void Restore()
        {
            var service = SafeGetReference();
            if (service != null)
                await service.Restore ();
        }

        public override void Pause()
        {
            var service = SafeGetReference();
            if (service != null)
                service.Pause ();
        }

        public override void Play()
        {
            var service = SafeGetReference();
            if (service != null)
                service.Play ();
        }

        public override void SkipBackward()
        {
            var service = SafeGetReference();
            if (service != null)
                service.SkipBackward ();
        }

        public override void SkipForward()
        {
            var service = SafeGetReference();
            if (service != null)
                service.SkipForward ();
        }

        public override void Stop()
        {
            var service = SafeGetReference();
            if (service != null)
                service.Stop ();
        }

        public override void RegisterCallBack(IBackgroundAudioServiceCallback callback)
        {
            var service = SafeGetReference();
            if (service != null)
                service.RegisterCallBack (callback);
        }

        public override void UnregisterCallBack()
        {
            var service = SafeGetReference();
            if (service != null)
                service.UnregisterCallBack ();
        }

        public override long GetCurrentPlayPosition()
        {
            // Stays 0 when the controller is gone, so callers cannot tell that case apart from a
            // real position of 0.
            long position = 0L;
            var service = SafeGetReference();
            if (service != null)
                position = service.GetCurrentPlayPosition ();
            return position;
        }

        public override void RefreshAccountState()
        {
            var service = SafeGetReference();
            if (service != null)
                service.RefreshAccountState ();
        }

        public override string GetLogContent()
        {
            // Stays null when the controller is gone; OnTransact writes this value to the reply as
            // it is.
            string logs = null;
            var service = SafeGetReference();
            if (service != null)
                logs = service.GetLogContent ();
            return logs;
        }

        public override void SetSessionId(string sessionId)
        {
            var service = SafeGetReference();
            if (service != null)
                service.SetSessionId (sessionId);
        }

        #endregion

        /// <summary>
        /// TryGetTarget leaves service null when the target has been collected, so each caller
        /// needs only a null check.
        /// </summary>
        private BackgroundAudioController SafeGetReference()
        {
            BackgroundAudioController service;
            _serviceReference.TryGetTarget(out service);
            return service;
        }
    }
}
