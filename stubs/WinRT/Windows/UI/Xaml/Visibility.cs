// Stand-in for Windows.UI.Xaml.Visibility. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum Visibility
    {
        Visible = 0,
        Collapsed = 1,
    }
}
