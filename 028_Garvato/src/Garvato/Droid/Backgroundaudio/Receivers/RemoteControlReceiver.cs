using Android.App;
using Android.Content;
using Android.Views;
using GarvaTo.Droid.BackgroundAudio.Services;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.BackgroundAudio.Receivers
{
    /// <summary>
    /// Media buttons (headset, lock screen) and the widget's play/pause button, handed on to the
    /// playback service as commands.
    /// </summary>
    [BroadcastReceiver(Process = "com.garvato.droid.backgroundaudio")]
    [IntentFilter(new[] { Intent.ActionMediaButton })]
    public class RemoteControlReceiver : BaseBroadcastReceiver<AndroidPlaybackService>
    {
        protected override string CommandType
        {
            get { return AndroidPlaybackService.Cmd; }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent == null)
            {
                return;
            }

            Logger.Info(this, "Received remote control event {0}", intent.Action);

            if (Intent.ActionMediaButton == intent.Action)
            {
                var mediaKeyEvent = (KeyEvent)intent.GetParcelableExtra(Intent.ExtraKeyEvent);

                // One press gives one command: only the key release counts.
                if (mediaKeyEvent == null || mediaKeyEvent.Action != KeyEventActions.Up)
                {
                    return;
                }

                switch (mediaKeyEvent.KeyCode)
                {
                    case Keycode.MediaPlayPause:
                    case Keycode.Headsethook:
                        SendToService(context, PlaybackConstants.ActionTooglePause);
                        break;
                    case Keycode.MediaPlay:
                        SendToService(context, PlaybackConstants.ActionPlay);
                        break;
                    case Keycode.MediaPause:
                        SendToService(context, PlaybackConstants.ActionPause);
                        break;
                    case Keycode.MediaNext:
                        SendToService(context, PlaybackConstants.ActionNext);
                        break;
                    case Keycode.MediaPrevious:
                        SendToService(context, PlaybackConstants.ActionPrevious);
                        break;
                    case Keycode.MediaStop:
                        SendToService(context, PlaybackConstants.ActionStop);
                        break;
                }
            }
            else if (CommandType == intent.Action)
            {
                // Widget and notification buttons name the command themselves.
                SendToService(context, intent.GetStringExtra(PlaybackConstants.CommandName));
            }
        }
    }
}
