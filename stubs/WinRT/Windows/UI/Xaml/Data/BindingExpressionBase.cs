// Stand-in for Windows.UI.Xaml.Data.BindingExpressionBase. (Windows Runtime) (the binding engine is the shared
// StandIn.Xaml.Core.BindingCore)
using StandIn.Xaml.Core;

namespace Windows.UI.Xaml.Data
{
    public abstract class BindingExpressionBase : BindingCore
    {
    }
}
