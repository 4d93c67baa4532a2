// Stand-in for Windows.Graphics.Imaging.BitmapBounds (Windows Runtime).
namespace Windows.Graphics.Imaging
{
    public struct BitmapBounds
    {
        public uint X;
        public uint Y;
        public uint Width;
        public uint Height;
    }
}
