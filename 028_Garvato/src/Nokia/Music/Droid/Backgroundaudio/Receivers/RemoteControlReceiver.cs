/*
 * Turns media button presses and notification button broadcasts into music service commands and
 * forwards them to BackgroundAudioController by starting it as a service. Any other action sends
 * nothing.
 */
namespace Nokia.Music.Droid.Backgroundaudio.Receivers
{
    using System;

    using Android.Content;
    using Android.Views;

    using Java.Lang;
    using Nokia.Music.Features.Utilities.Logging;

    public class RemoteControlReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            Logger.Info(this, "Received remote control event");
            using (var serviceIntent = new Intent(context, Class.FromType(typeof(BackgroundAudioController))))
            {
                serviceIntent.SetAction("com.android.music.musicservicecommand");

                if ("android.intent.action.MEDIA_BUTTON" == intent.Action)
                {
                    var mediaKeyEvent = (KeyEvent)intent.GetParcelableExtra(Intent.ExtraKeyEvent);
                    // Only key-up events are acted on, so a press that delivers both a down and an
                    // up event sends one command, not two togglepause commands that would cancel
                    // each other out.
                    if (mediaKeyEvent.Action != KeyEventActions.Up)
                    {
                        return;
                    }

                    switch (mediaKeyEvent.KeyCode)
                    {
                        // The play, pause and play/pause keys all map to togglepause, so the
                        // service decides the new state; key codes not listed here send nothing.
                        case Keycode.MediaPlayPause:
                        case Keycode.MediaPlay:
                        case Keycode.MediaPause:
                            serviceIntent.PutExtra("command", "togglepause");
                            context.StartService(serviceIntent);
                            break;

                        case Keycode.MediaNext:
                            serviceIntent.PutExtra("command", "next");
                            context.StartService(serviceIntent);
                            break;

                        case Keycode.MediaStop:
                            serviceIntent.PutExtra("command", "stop");
                            context.StartService(serviceIntent);
                            break;
                    }
                }
                else if ("com.android.music.musicservicecommand" == intent.Action)
                {
                    // Commands from the notification buttons arrive with this action, and whatever
                    // command extra they carry is copied across as it is.
                    var command = intent.GetStringExtra("command");
                    serviceIntent.PutExtra("command", command);
                    context.StartService(serviceIntent);
                }
            }
        }
    }
}
