// Stand-in for android.app.Notification (what the builder set, for the launcher's notification log).
using Android.Widget;

namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public string Ticker { get; set; }

        public int Icon { get; set; }

        public NotificationFlags Flags { get; set; }

        public PendingIntent ContentIntent { get; set; }

        public PendingIntent DeleteIntent { get; set; }

        public RemoteViews ContentView { get; set; }

        public RemoteViews BigContentView { get; set; }

        public int Progress { get; set; } = -1;

        public int ProgressMax { get; set; }

        public System.Collections.Generic.List<string> Actions { get; } = new System.Collections.Generic.List<string>();

        /// <summary>One line for the launcher's output.</summary>
        public string Describe()
        {
            var text = (Title ?? ContentView?.Describe() ?? "") + (Text != null ? " — " + Text : "");
            if (Progress >= 0) text += " [" + Progress + "/" + ProgressMax + "]";
            if (Actions.Count > 0) text += " {" + string.Join(", ", Actions) + "}";
            return text;
        }
    }
}
