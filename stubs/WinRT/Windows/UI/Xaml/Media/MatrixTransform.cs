// Stand-in for Windows.UI.Xaml.Media.MatrixTransform. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media
{
    public sealed class MatrixTransform : Transform
    {
    }
}
