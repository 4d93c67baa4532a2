// Stand-in for android.graphics.BitmapShader.
namespace Android.Graphics
{
    public class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY)
        {
        }
    }
}
