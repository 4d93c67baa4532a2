/*
 * Reacts only to the audio becoming noisy broadcast, sending "pause" through the base receiver's
 * SendToService. Other actions and null intents are ignored, and CommandType is not consulted in
 * OnReceive.
 */
using Android.Content;
using GarvaTo.Droid.BackgroundAudio.Services;

namespace GarvaTo.Droid.BackgroundAudio.Receivers
{
    public class HeadsetRemoteReceiver : BaseBroadcastReceiver<AndroidPlaybackService>
    {
        protected override string CommandType
        {
            get
            {
                return "com.android.music.musicservicecommand";
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent != null)
            {
                if (Android.Media.AudioManager.ActionAudioBecomingNoisy == intent.Action)
                {
                    // If headphones/ear piece get disconnected we would like to pause playback.
                    SendToService(context, "pause");
                }
            }
        }
    }
}
