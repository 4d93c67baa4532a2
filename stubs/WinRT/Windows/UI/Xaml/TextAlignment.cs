// Stand-in for Windows.UI.Xaml.TextAlignment. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum TextAlignment
    {
        Center = 0,
        Left = 1,
        Right = 2,
        Justify = 3,
    }
}
