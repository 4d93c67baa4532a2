// Stand-in for android.text.method.LinkMovementMethod.
namespace Android.Text.Method
{
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        private static readonly LinkMovementMethod Shared = new LinkMovementMethod();

        public static IMovementMethod Instance
        {
            get { return Shared; }
        }
    }
}
