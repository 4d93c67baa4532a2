// Stand-in for Windows.UI.Xaml.Media.Imaging.BitmapCreateOptions. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Imaging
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
