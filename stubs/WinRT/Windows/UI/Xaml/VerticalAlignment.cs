// Stand-in for Windows.UI.Xaml.VerticalAlignment. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Stretch,
    }
}
