// Stand-in for Windows.UI.Xaml.LineStackingStrategy. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum LineStackingStrategy
    {
        MaxHeight = 0,
        BlockLineHeight = 1,
    }
}
