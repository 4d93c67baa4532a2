// Stand-in for Microsoft.Phone.BackgroundAudio.AudioPlayerAgent (the background audio agent base class). The
// BackgroundAudioPlayer stand-in creates the app's agent and calls it as the phone does, one call at a time; each call
// ends with NotifyComplete or Abort.
using System;
using System.Threading;

namespace Microsoft.Phone.BackgroundAudio
{
    public abstract class AudioPlayerAgent
    {
        private readonly ManualResetEventSlim _done = new ManualResetEventSlim(false);

        internal bool Aborted { get; private set; }

        protected virtual void OnPlayStateChanged(BackgroundAudioPlayer player, AudioTrack track, PlayState playState)
        {
            NotifyComplete();
        }

        protected virtual void OnUserAction(BackgroundAudioPlayer player, AudioTrack track, UserAction action, object param)
        {
            NotifyComplete();
        }

        protected virtual void OnError(BackgroundAudioPlayer player, AudioTrack track, Exception error, bool isFatal)
        {
            if (isFatal)
            {
                Abort();
            }
            else
            {
                NotifyComplete();
            }
        }

        protected virtual void OnCancel()
        {
            NotifyComplete();
        }

        protected void NotifyComplete()
        {
            _done.Set();
        }

        protected void Abort()
        {
            Aborted = true;
            _done.Set();
        }

        internal void BeginCall()
        {
            _done.Reset();
        }

        internal bool WaitForCompletion(TimeSpan timeout)
        {
            return _done.Wait(timeout);
        }

        internal void CallPlayStateChanged(BackgroundAudioPlayer player, AudioTrack track, PlayState playState)
        {
            OnPlayStateChanged(player, track, playState);
        }

        internal void CallUserAction(BackgroundAudioPlayer player, AudioTrack track, UserAction action, object param)
        {
            OnUserAction(player, track, action, param);
        }

        internal void CallError(BackgroundAudioPlayer player, AudioTrack track, Exception error, bool isFatal)
        {
            OnError(player, track, error, isFatal);
        }

        internal void CallCancel()
        {
            OnCancel();
        }
    }
}
