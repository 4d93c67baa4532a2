// Stand-in for Nokia.Graphics.Imaging.ImageFormat (imaging SDK): the format of encoded image data.
namespace Nokia.Graphics.Imaging
{
    public enum ImageFormat
    {
        Undefined = 0,
        Jpeg,
        Png,
        Gif,
        Bmp,
        Wbmp,
        Tiff
    }
}
