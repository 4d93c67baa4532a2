// Stand-in for android.os.Handler: posts work to the stand-in host's UI queue (the only looper).
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            StandIn.Android.AndroidHost.Post(action, TimeSpan.Zero, this);
            return true;
        }

        public bool Post(Java.Lang.IRunnable runnable)
        {
            StandIn.Android.AndroidHost.Post(runnable.Run, TimeSpan.Zero, this, runnable);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            StandIn.Android.AndroidHost.Post(action, TimeSpan.FromMilliseconds(delayMillis), this);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis)
        {
            StandIn.Android.AndroidHost.Post(runnable.Run, TimeSpan.FromMilliseconds(delayMillis), this, runnable);
            return true;
        }

        public void RemoveCallbacks(Java.Lang.IRunnable runnable)
        {
            StandIn.Android.AndroidHost.RemovePosted(this, runnable);
        }

        public void RemoveCallbacks(Action action)
        {
            StandIn.Android.AndroidHost.RemovePosted(this, action);
        }

        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            StandIn.Android.AndroidHost.RemovePosted(this, null);
        }

        public bool SendEmptyMessage(int what)
        {
            var message = new Message { What = what };
            StandIn.Android.AndroidHost.Post(() => HandleMessage(message), TimeSpan.Zero, this);
            return true;
        }

        public bool SendMessage(Message message)
        {
            StandIn.Android.AndroidHost.Post(() => HandleMessage(message), TimeSpan.Zero, this);
            return true;
        }

        public virtual void HandleMessage(Message msg)
        {
        }

        public Looper Looper
        {
            get { return Looper.MainLooper; }
        }
    }
}
