// Stand-in for the support library's RenderScript Allocation (keeps the bitmap it was made from).
using Android.Graphics;

namespace Android.Support.V8.Renderscript
{
    public class Allocation : Java.Lang.Object
    {
        private Bitmap _bitmap;

        public Type Type { get; } = new Type();

        public static Allocation CreateFromBitmap(RenderScript rs, Bitmap b, MipmapControl mips, int usage)
        {
            return new Allocation { _bitmap = b };
        }

        public static Allocation CreateFromBitmap(RenderScript rs, Bitmap b)
        {
            return new Allocation { _bitmap = b };
        }

        public static Allocation CreateTyped(RenderScript rs, Type type)
        {
            return new Allocation();
        }

        public void CopyTo(Bitmap b)
        {
        }

        public void CopyFrom(Bitmap b)
        {
            _bitmap = b;
        }

        public sealed class MipmapControl : Java.Lang.Object
        {
            private MipmapControl()
            {
            }

            public static readonly MipmapControl MipmapNone = new MipmapControl();
            public static readonly MipmapControl MipmapFull = new MipmapControl();
        }
    }
}
