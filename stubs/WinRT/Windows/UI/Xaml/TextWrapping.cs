// Stand-in for Windows.UI.Xaml.TextWrapping. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public enum TextWrapping
    {
        NoWrap = 1,
        Wrap = 2,
    }
}
