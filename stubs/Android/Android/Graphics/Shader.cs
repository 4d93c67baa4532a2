// Stand-in for android.graphics.Shader.
namespace Android.Graphics
{
    public class Shader : Java.Lang.Object
    {
        public sealed class TileMode : Java.Lang.Object
        {
            private TileMode()
            {
            }

            public static readonly TileMode Clamp = new TileMode();
            public static readonly TileMode Repeat = new TileMode();
            public static readonly TileMode Mirror = new TileMode();
        }
    }
}
