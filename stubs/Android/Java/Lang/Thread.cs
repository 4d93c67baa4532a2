// Stand-in for java.lang.Thread (runs its runnable on a background thread).
using System;

namespace Java.Lang
{
    public class Thread : Object, IRunnable
    {
        private readonly Action _action;
        private System.Threading.Thread _thread;

        public Thread()
        {
        }

        public Thread(Action action)
        {
            _action = action;
        }

        public Thread(IRunnable runnable)
        {
            _action = runnable.Run;
        }

        public virtual void Run()
        {
            _action?.Invoke();
        }

        public void Start()
        {
            _thread = new System.Threading.Thread(() => StandIn.Android.AndroidHost.RunGuarded(Run)) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>Handler for uncaught Java exceptions of every thread (kept; the stand-in raises none).</summary>
        public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }

        public interface IUncaughtExceptionHandler : Android.Runtime.IJavaObject
        {
            void UncaughtException(Thread thread, Throwable ex);
        }

        public static void Sleep(long millis)
        {
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis));
        }
    }
}
