// Stand-in for android.app.NotificationManager: posted notifications are kept by the host and written to its log.
using Android.Content;

namespace Android.App
{
    public class NotificationManager : Java.Lang.Object
    {
        public static NotificationManager FromContext(Context context)
        {
            return (NotificationManager)context.GetSystemService(Context.NotificationService);
        }

        public void Notify(int id, Notification notification)
        {
            StandIn.Android.AndroidHost.Current.Notify(null, id, notification);
        }

        public void Notify(string tag, int id, Notification notification)
        {
            StandIn.Android.AndroidHost.Current.Notify(tag, id, notification);
        }

        public void Cancel(int id)
        {
            StandIn.Android.AndroidHost.Current.CancelNotification(null, id);
        }

        public void Cancel(string tag, int id)
        {
            StandIn.Android.AndroidHost.Current.CancelNotification(tag, id);
        }

        public void CancelAll()
        {
            StandIn.Android.AndroidHost.Current.CancelAllNotifications();
        }
    }
}
