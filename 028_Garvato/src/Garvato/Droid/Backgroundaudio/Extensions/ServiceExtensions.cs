/*
 * Starts service T with an explicit intent whose action is the command argument. The action
 * argument goes into the "command" extra and extras goes into "extras", each added only when
 * non-empty. A null context does nothing, and the intent is disposed once StartService returns.
 */
using Android.App;
using Android.Content;
using Java.Lang;

namespace GarvaTo.Droid.BackgroundAudio.Extensions
{
    public static class ServiceExtensions
    {
        public static void SendToService<T>(this Context context, string command, string action = null, string extras = null)
            where T: Service
        {
            if (context == null) return;

            using (var intent = new Intent(context, Class.FromType(typeof(T))))
            {
                intent.SetAction(command);

                if (!string.IsNullOrEmpty(action))
                {
                    intent.PutExtra("command", action);
                }
                if (!string.IsNullOrEmpty(extras))
                {
                    intent.PutExtra("extras", extras);
                }

                context.StartService(intent);
            }
        }
    }
}
