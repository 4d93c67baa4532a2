// Stand-in for Nokia.Graphics.Imaging.ColorMode (imaging SDK): pixel layouts of a bitmap.
namespace Nokia.Graphics.Imaging
{
    public enum ColorMode
    {
        Bgra8888 = 0,
        Bgr888 = 1,
        Bgr565 = 2,
        Gray8 = 3,
        Yuv420P = 4,
        Yuv420Sp = 5,
        Yuv422I = 6,
        Ayuv4444 = 7
    }
}
