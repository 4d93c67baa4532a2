// Stand-in for android.app.IntentService: handles each start intent in turn on a worker thread, then stops.
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public abstract class IntentService : Service
    {
        private readonly object _gate = new object();
        private Task _worker = Task.CompletedTask;
        private int _pending;

        protected IntentService()
        {
        }

        protected IntentService(string name)
        {
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            lock (_gate)
            {
                _pending++;
                StandIn.Android.BackgroundWork.Enter();
                _worker = _worker.ContinueWith(_ =>
                {
                    try
                    {
                        StandIn.Android.AndroidHost.RunGuarded(() => OnHandleIntent(intent));
                    }
                    finally
                    {
                        StandIn.Android.BackgroundWork.Exit();
                        bool last;
                        lock (_gate)
                        {
                            last = --_pending == 0;
                        }
                        if (last) StandIn.Android.AndroidHost.Post(() => StopSelf(startId), System.TimeSpan.Zero);
                    }
                }, TaskScheduler.Default);
            }
            return StartCommandResult.NotSticky;
        }

        protected abstract void OnHandleIntent(Intent intent);

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }
}
