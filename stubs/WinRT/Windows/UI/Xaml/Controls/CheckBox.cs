// Stand-in for Windows.UI.Xaml.Controls.CheckBox. (Windows Runtime)
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
    public class CheckBox : ToggleButton
    {
    }
}
