// Stand-in support: counts work the app started on other threads through the stand-in (download threads, executors),
// so the launcher waits for it before printing a command's result.
using System.Threading;

namespace StandIn.Android
{
    public static class BackgroundWork
    {
        private static int _busy;

        public static bool IsBusy
        {
            get { return Volatile.Read(ref _busy) > 0; }
        }

        public static void Enter()
        {
            Interlocked.Increment(ref _busy);
        }

        public static void Exit()
        {
            Interlocked.Decrement(ref _busy);
        }
    }
}
