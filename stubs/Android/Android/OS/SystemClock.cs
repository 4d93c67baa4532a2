// Stand-in for android.os.SystemClock.
namespace Android.OS
{
    public static class SystemClock
    {
        private static readonly System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();

        public static long ElapsedRealtime()
        {
            return Clock.ElapsedMilliseconds;
        }

        public static long UptimeMillis()
        {
            return Clock.ElapsedMilliseconds;
        }
    }
}
