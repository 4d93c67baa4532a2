/*
 * Handles only intents whose action equals CommandType, and passes their "command" string extra to
 * SendToService, as null when that extra is absent.
 */
using Android.App;
using Android.Content;
using GarvaTo.Droid.BackgroundAudio.Services;

namespace GarvaTo.Droid.BackgroundAudio.Receivers
{
    [BroadcastReceiver(Process = "com.garvato.droid.backgroundaudio")]
    [IntentFilter(new[] { "com.garvato.droid.preferences" })]
    public class PreferencesReceiver : BaseBroadcastReceiver<PreferencesService>
    {
        protected override string CommandType
        {
            get
            {
                // Same string as the class's intent filter; if the two differ, filtered intents
                // are dropped by OnReceive.
                return "com.garvato.droid.preferences";
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent != null && CommandType == intent.Action)
            {
                string command = intent.GetStringExtra("command");
                SendToService(context, command);
            }
        }
    }
}
