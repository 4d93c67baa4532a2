// Stand-in for android.graphics.Xfermode.
namespace Android.Graphics
{
    public class Xfermode : Java.Lang.Object
    {
    }
}
