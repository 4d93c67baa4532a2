// Stand-in for android.os.Message.
namespace Android.OS
{
    public sealed class Message : Java.Lang.Object
    {
        public int What { get; set; }

        public int Arg1 { get; set; }

        public int Arg2 { get; set; }

        public Java.Lang.Object Obj { get; set; }

        public Bundle Data { get; set; }
    }
}
