// Stand-in for android.app.PendingIntent: an intent the system sends later (a notification tap, a widget button).
using Android.Content;

namespace Android.App
{
    public sealed class PendingIntent : Java.Lang.Object
    {
        private enum Kind
        {
            Activity,
            Service,
            Broadcast,
        }

        private readonly Kind _kind;
        private readonly Context _context;

        private PendingIntent(Kind kind, Context context, Intent intent)
        {
            _kind = kind;
            _context = context;
            Intent = new Intent(intent);
        }

        public Intent Intent { get; private set; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(Kind.Activity, context, intent);
        }

        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(Kind.Service, context, intent);
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(Kind.Broadcast, context, intent);
        }

        /// <summary>Sends the intent as the system does when the user acts on it.</summary>
        public void Send()
        {
            var host = StandIn.Android.AndroidHost.Current;
            var context = host.Application ?? _context;
            switch (_kind)
            {
                case Kind.Activity:
                    var intent = new Intent(Intent);
                    intent.AddFlags(ActivityFlags.NewTask);
                    host.StartActivity(context, intent, null, -1);
                    break;
                case Kind.Service:
                    host.StartService(context, Intent);
                    break;
                default:
                    host.SendBroadcast(context, Intent);
                    break;
            }
        }

        public void Cancel()
        {
        }

        public override string ToString()
        {
            return _kind + " " + Intent;
        }
    }
}
