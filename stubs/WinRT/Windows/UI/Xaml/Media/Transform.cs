// Stand-in for Windows.UI.Xaml.Media.Transform. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media
{
    public abstract class Transform : GeneralTransform
    {
    }
}
