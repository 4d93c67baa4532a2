// Stand-in for Windows.UI.Xaml.Data.BindingExpressionBase. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Data
{
    public abstract class BindingExpressionBase
    {
    }
}
