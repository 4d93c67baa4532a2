// Stand-in for Windows.UI.Xaml.TextTrimming. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum TextTrimming
    {
        None = 0,
        WordEllipsis = 2,
    }
}
