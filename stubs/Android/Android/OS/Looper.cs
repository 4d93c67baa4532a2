// Stand-in for android.os.Looper: the main looper is the stand-in host's UI thread queue.
namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly Looper Main = new Looper();

        private Looper()
        {
        }

        public static Looper MainLooper
        {
            get { return Main; }
        }

        public static Looper MyLooper()
        {
            return StandIn.Android.AndroidHost.IsUiThread ? Main : null;
        }

        public static void Prepare()
        {
        }

        public Java.Lang.Thread Thread
        {
            get { return null; }
        }
    }
}
