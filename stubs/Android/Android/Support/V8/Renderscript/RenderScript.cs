// Stand-in for the support library's RenderScript context (blurs are not computed here; output equals input).
using Android.Content;

namespace Android.Support.V8.Renderscript
{
    public class RenderScript : Java.Lang.Object
    {
        public static RenderScript Create(Context context)
        {
            return new RenderScript();
        }

        public void Destroy()
        {
        }
    }
}
