// Stand-in for android.widget.Toast: shown toasts are written to the launcher's output ("[toast] ...").
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class Toast : Java.Lang.Object
    {
        private string _text;

        public Toast(Context context)
        {
        }

        public ToastLength Duration { get; set; }

        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context) { _text = text, Duration = duration, View = MessageView(context, text) };
        }

        /// <summary>As Android's toast: its view holds the text in a TextView with the id android:id/message.</summary>
        private static View MessageView(Context context, string text)
        {
            var frame = new LinearLayout(context);
            var message = new TextView(context) { Id = global::Android.Resource.Id.Message, Text = text };
            frame.AddView(message);
            return frame;
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            var text = context.GetString(resId);
            return new Toast(context) { _text = text, Duration = duration, View = MessageView(context, text) };
        }

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration)
        {
            return new Toast(context) { _text = text?.ToString(), Duration = duration, View = MessageView(context, text?.ToString()) };
        }

        public void SetText(string text)
        {
            _text = text;
        }

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show()
        {
            var text = _text;
            if (text == null && View != null) text = StandIn.Android.ViewText.Collect(View);
            StandIn.Android.AndroidHost.Current.ShowToast(text);
        }

        public void Cancel()
        {
        }
    }
}
