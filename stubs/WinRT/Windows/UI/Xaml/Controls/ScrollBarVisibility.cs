// Stand-in for Windows.UI.Xaml.Controls.ScrollBarVisibility. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public enum ScrollBarVisibility
    {
        Disabled = 0,
        Auto = 1,
        Hidden = 2,
        Visible = 3,
    }
}
