// Stand-in for Silverlight's System.Windows.Media.Imaging.BitmapCreateOptions.
namespace System.Windows.Media.Imaging
{
    [Flags]
    public enum BitmapCreateOptions
    {
        None = 0,
        DelayCreation = 2,
        IgnoreImageCache = 8,
        BackgroundCreation = 16,
    }
}
