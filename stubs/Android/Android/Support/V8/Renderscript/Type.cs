// Stand-in for the support library's RenderScript Type.
namespace Android.Support.V8.Renderscript
{
    public class Type : Java.Lang.Object
    {
    }
}
