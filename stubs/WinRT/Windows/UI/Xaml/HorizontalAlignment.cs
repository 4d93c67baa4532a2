// Stand-in for Windows.UI.Xaml.HorizontalAlignment. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch,
    }
}
