// Stand-in for Windows.UI.Xaml.Data.RelativeSourceMode. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Data
{
    public enum RelativeSourceMode
    {
        TemplatedParent = 1,
        Self = 2,
    }
}
