// Stand-in for Windows.Graphics.Imaging.BitmapTransform (Windows Runtime).
namespace Windows.Graphics.Imaging
{
    public sealed class BitmapTransform
    {
        public BitmapInterpolationMode InterpolationMode { get; set; }

        public uint ScaledWidth { get; set; }

        public uint ScaledHeight { get; set; }

        public BitmapBounds Bounds { get; set; }
    }
}
