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

        /// <summary>What each action button sends (by the action's title).</summary>
        public System.Collections.Generic.Dictionary<string, PendingIntent> ActionIntents { get; } = new System.Collections.Generic.Dictionary<string, PendingIntent>();

        public NotificationVisibility Visibility { get; set; }

        /// <summary>The platform builder (API 11+): fills a stand-in Notification like NotificationCompat's.</summary>
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Android.Content.Context context)
            {
            }

            public Builder SetOngoing(bool ongoing) { if (ongoing) _notification.Flags |= NotificationFlags.OngoingEvent; return this; }
            public Builder SetWhen(long when) { return this; }
            public Builder SetSmallIcon(int icon) { _notification.Icon = icon; return this; }
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            public Builder SetVisibility(NotificationVisibility visibility) { _notification.Visibility = visibility; return this; }

            public Notification Build()
            {
                return _notification;
            }
        }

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
