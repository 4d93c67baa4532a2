// Stand-in for Nokia.Graphics.Imaging.InputImageFormat (imaging SDK): the format of an editing session's image data.
namespace Nokia.Graphics.Imaging
{
    public enum InputImageFormat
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
