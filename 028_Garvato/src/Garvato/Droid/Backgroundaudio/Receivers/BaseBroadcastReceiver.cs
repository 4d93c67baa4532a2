using Android.App;
using Android.Content;
using GarvaTo.Droid.BackgroundAudio.Extensions;

namespace GarvaTo.Droid.BackgroundAudio.Receivers
{
    /// <summary>
    /// Receiver that turns broadcasts into commands for the service T: the command travels as the
    /// "command" extra of an intent whose action is CommandType.
    /// </summary>
    public abstract class BaseBroadcastReceiver<T> : BroadcastReceiver
        where T : Service
    {
        protected abstract string CommandType { get; }

        protected void SendToService(Context context, string command)
        {
            context.SendToService<T>(CommandType, command);
        }
    }
}
