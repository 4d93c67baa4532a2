// Stand-in for android.widget.RemoteViews (notification and home-screen widget layouts): the values set are kept per
// view id, and click intents can be sent from the launcher.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;

namespace Android.Widget
{
    public class RemoteViews : Java.Lang.Object
    {
        private readonly Dictionary<int, string> _texts = new Dictionary<int, string>();
        private readonly Dictionary<int, PendingIntent> _clicks = new Dictionary<int, PendingIntent>();
        private readonly Dictionary<int, Android.Views.ViewStates> _visibility = new Dictionary<int, Android.Views.ViewStates>();

        public RemoteViews(string packageName, int layoutId)
        {
            PackageName = packageName;
            LayoutId = layoutId;
        }

        public string PackageName { get; private set; }

        public int LayoutId { get; private set; }

        public IReadOnlyDictionary<int, PendingIntent> ClickIntents
        {
            get { return _clicks; }
        }

        public void SetTextViewText(int viewId, string text) { _texts[viewId] = text; }
        public void SetTextViewText(int viewId, Java.Lang.ICharSequence text) { _texts[viewId] = text?.ToString(); }
        public void SetImageViewResource(int viewId, int srcId) { }
        public void SetImageViewBitmap(int viewId, Bitmap bitmap) { }
        public void SetImageViewUri(int viewId, Android.Net.Uri uri) { }
        public void SetViewVisibility(int viewId, Android.Views.ViewStates visibility) { _visibility[viewId] = visibility; }
        public void SetOnClickPendingIntent(int viewId, PendingIntent pendingIntent) { _clicks[viewId] = pendingIntent; }
        public void SetProgressBar(int viewId, int max, int progress, bool indeterminate) { _texts[viewId] = progress + "/" + max; }
        public void SetInt(int viewId, string methodName, int value) { }
        public void SetBoolean(int viewId, string methodName, bool value) { }
        public void SetTextColor(int viewId, Color color) { }

        public string Describe()
        {
            return string.Join(" | ", _texts.Where(t => !_visibility.TryGetValue(t.Key, out var v) || v == Android.Views.ViewStates.Visible).Select(t => (StandIn.Android.AndroidHost.Resources?.NameOfId(t.Key) ?? t.Key.ToString()) + "=" + t.Value));
        }
    }
}
