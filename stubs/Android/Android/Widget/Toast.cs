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
            return new Toast(context) { _text = text, Duration = duration };
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return new Toast(context) { _text = context.GetString(resId), Duration = duration };
        }

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration)
        {
            return new Toast(context) { _text = text?.ToString(), Duration = duration };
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
