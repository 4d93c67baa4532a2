// Stand-in for Windows.UI.Xaml.Controls.Button. (Windows Runtime)
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
    public class Button : ButtonBase
    {
    }
}
