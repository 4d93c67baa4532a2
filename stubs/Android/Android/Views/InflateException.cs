// Stand-in for android.view.InflateException.
namespace Android.Views
{
    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message)
            : base(message)
        {
        }

        public InflateException(string message, System.Exception inner)
            : base(message + (inner != null ? " (" + inner.GetType().Name + ")" : ""))
        {
        }
    }
}
