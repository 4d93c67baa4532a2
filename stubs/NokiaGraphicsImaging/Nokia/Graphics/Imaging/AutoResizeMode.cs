// Stand-in for Nokia.Graphics.Imaging.AutoResizeMode (imaging SDK): how JpegTools.AutoResizeAsync sizes an image.
namespace Nokia.Graphics.Imaging
{
    public enum AutoResizeMode
    {
        Automatic = 0,
        FitToSpecifiedDimensions,
        FitToSpecifiedSize
    }
}
