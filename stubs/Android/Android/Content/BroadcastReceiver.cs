// Stand-in for android.content.BroadcastReceiver.
namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);

        public bool IsOrderedBroadcast
        {
            get { return false; }
        }

        public void AbortBroadcast()
        {
        }

        public PendingResult GoAsync()
        {
            return new PendingResult();
        }

        public sealed class PendingResult : Java.Lang.Object
        {
            public void Finish()
            {
            }
        }
    }
}
