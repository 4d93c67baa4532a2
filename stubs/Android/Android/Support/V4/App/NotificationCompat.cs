// Stand-in for the support library's NotificationCompat (its builder fills a stand-in Notification).
using Android.App;
using Android.Graphics;
using Android.Widget;

namespace Android.Support.V4.App
{
    public static class NotificationCompat
    {
        public const int PriorityDefault = 0;
        public const int PriorityHigh = 1;
        public const int PriorityMax = 2;
        public const int PriorityLow = -1;
        public const int VisibilityPublic = 1;
        public const int VisibilityPrivate = 0;
        public const string CategoryTransport = "transport";

        public class Builder : Java.Lang.Object
        {
            private readonly Android.Content.Context _context;
            private readonly Notification _notification = new Notification();

            public Builder(Android.Content.Context context)
            {
                _context = context;
            }

            public Builder SetContentTitle(string title) { _notification.Title = title; return this; }
            public Builder SetContentTitle(Java.Lang.ICharSequence title) { _notification.Title = title?.ToString(); return this; }
            public Builder SetContentText(string text) { _notification.Text = text; return this; }
            public Builder SetContentText(Java.Lang.ICharSequence text) { _notification.Text = text?.ToString(); return this; }
            public Builder SetTicker(string text) { _notification.Ticker = text; return this; }
            public Builder SetSmallIcon(int icon) { _notification.Icon = icon; return this; }
            public Builder SetLargeIcon(Bitmap icon) { return this; }
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            public Builder SetDeleteIntent(PendingIntent intent) { _notification.DeleteIntent = intent; return this; }
            public Builder SetAutoCancel(bool autoCancel) { if (autoCancel) _notification.Flags |= NotificationFlags.AutoCancel; return this; }
            public Builder SetOngoing(bool ongoing) { if (ongoing) _notification.Flags |= NotificationFlags.OngoingEvent; return this; }
            public Builder SetOnlyAlertOnce(bool onlyAlertOnce) { return this; }
            public Builder SetProgress(int max, int progress, bool indeterminate) { _notification.ProgressMax = max; _notification.Progress = indeterminate ? 0 : progress; return this; }
            public Builder SetColor(int color) { return this; }
            public Builder SetWhen(long when) { return this; }
            public Builder SetShowWhen(bool show) { return this; }
            public Builder SetPriority(int priority) { return this; }
            public Builder SetVisibility(int visibility) { return this; }
            public Builder SetCategory(string category) { return this; }
            public Builder SetDefaults(int defaults) { return this; }
            public Builder SetSound(Android.Net.Uri sound) { return this; }
            public Builder SetStyle(Style style) { if (style is BigTextStyle big && big.Text != null) _notification.Text = big.Text; return this; }
            public Builder SetContent(RemoteViews views) { _notification.ContentView = views; return this; }
            public Builder SetCustomBigContentView(RemoteViews views) { _notification.BigContentView = views; return this; }
            public Builder AddAction(int icon, string title, PendingIntent intent) { _notification.Actions.Add(title); if (intent != null && title != null) _notification.ActionIntents[title] = intent; return this; }

            public Notification Build()
            {
                return _notification;
            }
        }

        public abstract class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            public string Text { get; private set; }

            public BigTextStyle BigText(string text) { Text = text; return this; }

            public BigTextStyle SetBigContentTitle(string title) { return this; }

            public BigTextStyle SetSummaryText(string text) { return this; }
        }

        public class BigPictureStyle : Style
        {
            public BigPictureStyle BigPicture(Bitmap bitmap) { return this; }

            public BigPictureStyle SetBigContentTitle(string title) { return this; }

            public BigPictureStyle SetSummaryText(string text) { return this; }
        }
    }
}
