// Stand-in for Google Play services' GcmListenerService (the launcher's `push` command delivers a message as GCM would).
using Android.Content;
using Android.OS;

namespace Android.Gms.Gcm
{
    public abstract class GcmListenerService : Android.App.Service
    {
        public virtual void OnMessageReceived(string from, Bundle data)
        {
        }

        public virtual void OnDeletedMessages()
        {
        }

        /// <summary>A push message arrives as the receive intent: its "from" and data extras go to OnMessageReceived, off
        /// the main thread as Play services delivers them.</summary>
        public override Android.App.StartCommandResult OnStartCommand(Intent intent, Android.App.StartCommandFlags flags, int startId)
        {
            if (intent != null && intent.Action == "com.google.android.c2dm.intent.RECEIVE")
            {
                var data = intent.Extras ?? new Bundle();
                var from = data.GetString("from");
                StandIn.Android.BackgroundWork.Enter();
                System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        StandIn.Android.AndroidHost.RunGuarded(() => OnMessageReceived(from, data));
                    }
                    finally
                    {
                        StandIn.Android.BackgroundWork.Exit();
                    }
                });
            }

            return Android.App.StartCommandResult.NotSticky;
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }
}
