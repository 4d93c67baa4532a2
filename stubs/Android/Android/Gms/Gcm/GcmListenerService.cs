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

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }
}
