// Stand-in for Windows.UI.Xaml.Media.Animation.FillBehavior. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Animation
{
    public enum FillBehavior
    {
        HoldEnd = 0,
        Stop = 1,
    }
}
