// Stand-in for android.os.PowerManager (wake locks are counted, nothing else).
namespace Android.OS
{
    public class PowerManager : Java.Lang.Object
    {
        public WakeLock NewWakeLock(WakeLockFlags flags, string tag)
        {
            return new WakeLock(tag);
        }

        public bool IsScreenOn
        {
            get { return true; }
        }

        public bool IsInteractive
        {
            get { return true; }
        }

        public sealed class WakeLock : Java.Lang.Object
        {
            private int _count;

            internal WakeLock(string tag)
            {
                Tag = tag;
            }

            public string Tag { get; private set; }

            public bool IsHeld
            {
                get { return _count > 0; }
            }

            public void Acquire()
            {
                _count++;
            }

            public void Acquire(long timeout)
            {
                _count++;
            }

            public void Release()
            {
                if (_count > 0) _count--;
            }

            public void SetReferenceCounted(bool value)
            {
            }
        }
    }
}
