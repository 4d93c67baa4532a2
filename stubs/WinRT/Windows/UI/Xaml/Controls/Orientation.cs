// Stand-in for Windows.UI.Xaml.Controls.Orientation. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public enum Orientation
    {
        Vertical = 0,
        Horizontal = 1,
    }
}
