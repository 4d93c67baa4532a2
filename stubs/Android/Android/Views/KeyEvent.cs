// Stand-in for android.view.KeyEvent.
using Android.OS;

namespace Android.Views
{
    public class KeyEvent : Java.Lang.Object, IParcelable
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; private set; }

        public Keycode KeyCode { get; private set; }

        public int RepeatCount { get; set; }

        public long EventTime { get; set; } = SystemClock.UptimeMillis();

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteValue(this);
        }
    }
}
