// Stand-in for android.graphics.ColorMatrixColorFilter.
namespace Android.Graphics
{
    public class ColorMatrixColorFilter : ColorFilter
    {
        public ColorMatrixColorFilter(ColorMatrix matrix)
        {
        }
    }
}
