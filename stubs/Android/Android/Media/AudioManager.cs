// Stand-in for android.media.AudioManager: audio focus is always granted; the volume is kept.
using Android.Content;

namespace Android.Media
{
    [StandIn.Android.SystemService(Context.AudioService)]
    public class AudioManager : Java.Lang.Object
    {
        public const string ActionAudioBecomingNoisy = "android.media.AUDIO_BECOMING_NOISY";
        public const string ActionHeadsetPlug = "android.intent.action.HEADSET_PLUG";

        private IOnAudioFocusChangeListener _focusHolder;
        private int _volume = 8;

        public AudioFocusRequest RequestAudioFocus(IOnAudioFocusChangeListener l, Stream streamType, AudioFocus durationHint)
        {
            if (_focusHolder != null && _focusHolder != l) _focusHolder.OnAudioFocusChange(AudioFocus.Loss);
            _focusHolder = l;
            return AudioFocusRequest.Granted;
        }

        public AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener l)
        {
            if (_focusHolder == l) _focusHolder = null;
            return AudioFocusRequest.Granted;
        }

        public void RegisterMediaButtonEventReceiver(ComponentName eventReceiver)
        {
            MediaButtonReceiver = eventReceiver;
        }

        public void UnregisterMediaButtonEventReceiver(ComponentName eventReceiver)
        {
            if (Equals(MediaButtonReceiver, eventReceiver)) MediaButtonReceiver = null;
        }

        /// <summary>The component that gets the headset's media buttons.</summary>
        public ComponentName MediaButtonReceiver { get; private set; }

        public void RegisterRemoteControlClient(RemoteControlClient client)
        {
        }

        public void UnregisterRemoteControlClient(RemoteControlClient client)
        {
        }

        public int GetStreamVolume(Stream streamType)
        {
            return _volume;
        }

        public int GetStreamMaxVolume(Stream streamType)
        {
            return 15;
        }

        public void SetStreamVolume(Stream streamType, int index, VolumeNotificationFlags flags)
        {
            _volume = index;
        }

        public bool IsMusicActive
        {
            get { return _focusHolder != null; }
        }

        public bool WiredHeadsetOn { get; set; }

        public interface IOnAudioFocusChangeListener : Android.Runtime.IJavaObject
        {
            void OnAudioFocusChange(AudioFocus focusChange);
        }
    }
}
