/*
 * Listens for the platform's audio-becoming-noisy broadcast, sent when output is about to move
 * back to the speaker, for example when headphones are unplugged. It then starts
 * BackgroundAudioController with a pause command, and it ignores every other action.
 */
using Android.Content;
using Java.Lang;

namespace Nokia.Music.Droid.Backgroundaudio.Receivers
{
    public class HeadsetRemoteReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if ("android.media.AUDIO_BECOMING_NOISY" == intent.Action)
            {
                // signal the service to pause playback
                using (var serviceIntent = new Intent(context, Class.FromType(typeof(BackgroundAudioController))))
                {
                    serviceIntent.SetAction("com.android.music.musicservicecommand");
                    serviceIntent.PutExtra("command", "pause");
                    context.StartService(serviceIntent);
                }
            }
        }
    }
}
