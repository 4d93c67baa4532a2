// Stand-in for the support library's ScriptIntrinsicBlur.
namespace Android.Support.V8.Renderscript
{
    public class ScriptIntrinsicBlur : Java.Lang.Object
    {
        public static ScriptIntrinsicBlur Create(RenderScript rs, Element e)
        {
            return new ScriptIntrinsicBlur();
        }

        public void SetRadius(float radius)
        {
        }

        public void SetInput(Allocation ain)
        {
        }

        public void ForEach(Allocation aout)
        {
        }
    }
}
