// Stand-in for android.app.Service: created, started and bound by the stand-in host (StandIn.Android.AndroidHost).
using Android.Content;
using Android.OS;

namespace Android.App
{
    public abstract class Service : ContextWrapper
    {
        private int _lastStartId;

        public Application Application { get; private set; }

        internal void Attach(Application application)
        {
            Application = application;
            AttachBase(application);
        }

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        internal void PerformStartCommand(Intent intent, int startId)
        {
            _lastStartId = startId;
            StandIn.Android.AndroidHost.RunGuarded(() => OnStartCommand(intent, StartCommandFlags.None, startId));
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual bool OnUnbind(Intent intent)
        {
            return false;
        }

        public virtual void OnRebind(Intent intent)
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnTaskRemoved(Intent rootIntent)
        {
        }

        public virtual void OnLowMemory()
        {
        }

        public void StopSelf()
        {
            StandIn.Android.AndroidHost.Current.StopSelf(this);
        }

        public void StopSelf(int startId)
        {
            if (startId == _lastStartId) StandIn.Android.AndroidHost.Current.StopSelf(this);
        }

        public bool StopSelfResult(int startId)
        {
            if (startId != _lastStartId) return false;
            StandIn.Android.AndroidHost.Current.StopSelf(this);
            return true;
        }

        public bool IsForeground { get; private set; }

        public void StartForeground(int id, Notification notification)
        {
            IsForeground = true;
            StandIn.Android.AndroidHost.Current.Notify(null, id, notification);
        }

        public void StopForeground(bool removeNotification)
        {
            IsForeground = false;
        }
    }
}
