// Stand-in for the support library's RenderScript Element.
namespace Android.Support.V8.Renderscript
{
    public class Element : Java.Lang.Object
    {
        public static Element U8_4(RenderScript rs)
        {
            return new Element();
        }
    }
}
