// Stand-in for Nokia.Graphics.Imaging.ColorSpace (imaging SDK): the colour sampling of an encoded JPEG.
namespace Nokia.Graphics.Imaging
{
    public enum ColorSpace
    {
        Undefined = 0,
        Yuv420,
        Yuv422,
        Yuv444,
        Gray
    }
}
