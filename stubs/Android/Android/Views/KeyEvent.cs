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
    
        /// <summary>The key code named "KEYCODE_X" (or "X"); Unknown for any other name.</summary>
        public static Keycode KeyCodeFromString(string symbolicName)
        {
            var name = symbolicName ?? string.Empty;
            if (name.StartsWith("KEYCODE_", System.StringComparison.Ordinal)) name = name.Substring(8);
            name = name.Replace("_", string.Empty);
            return System.Enum.TryParse(name, true, out Keycode code) ? code : Keycode.Unknown;
        }
    }
}
