// Stand-in for the support library's android.support.v4.util.Pair.
namespace Android.Support.V4.Util
{
    public class Pair : Java.Lang.Object
    {
        public Pair(Java.Lang.Object first, Java.Lang.Object second)
        {
            First = first;
            Second = second;
        }

        public Java.Lang.Object First { get; private set; }

        public Java.Lang.Object Second { get; private set; }

        public static Pair Create(Java.Lang.Object a, Java.Lang.Object b)
        {
            return new Pair(a, b);
        }
    }
}
