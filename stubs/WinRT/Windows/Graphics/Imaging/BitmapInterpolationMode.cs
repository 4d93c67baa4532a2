// Stand-in for Windows.Graphics.Imaging.BitmapInterpolationMode (Windows Runtime).
namespace Windows.Graphics.Imaging
{
    public enum BitmapInterpolationMode
    {
        NearestNeighbor = 0,
        Linear = 1,
        Cubic = 2,
        Fant = 3,
    }
}
