// Stand-in for Windows.UI.Xaml.FlowDirection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum FlowDirection
    {
        LeftToRight,
        RightToLeft,
    }
}
