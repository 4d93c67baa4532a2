// Stand-in for android.graphics.ColorMatrix.
namespace Android.Graphics
{
    public class ColorMatrix : Java.Lang.Object
    {
        public void SetSaturation(float sat) { }
        public void Set(float[] src) { }
    }
}
