// Stand-in for Windows.UI.Xaml.Controls.SelectionMode. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public enum SelectionMode
    {
        Single = 0,
        Multiple = 1,
        Extended = 2,
    }
}
