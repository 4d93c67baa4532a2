// Stand-in for Windows.UI.Xaml.Controls.ClickMode. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public enum ClickMode
    {
        Release = 0,
        Press = 1,
        Hover = 2,
    }
}
