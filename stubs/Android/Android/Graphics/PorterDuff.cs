// Stand-in for android.graphics.PorterDuff.
namespace Android.Graphics
{
    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            private Mode()
            {
            }

            public static readonly Mode SrcIn = new Mode();
            public static readonly Mode SrcAtop = new Mode();
            public static readonly Mode Multiply = new Mode();
            public static readonly Mode Clear = new Mode();
            public static readonly Mode Src = new Mode();
            public static readonly Mode SrcOver = new Mode();
            public static readonly Mode DstIn = new Mode();
        }
    }
}
