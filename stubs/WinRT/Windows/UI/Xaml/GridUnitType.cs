// Stand-in for Windows.UI.Xaml.GridUnitType. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum GridUnitType
    {
        Auto,
        Pixel,
        Star,
    }
}
