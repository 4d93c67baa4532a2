// Stand-in for Windows.UI.Xaml.Data.BindingBase. (Windows Runtime) (FallbackValue, StringFormat, TargetNullValue: the shared
// StandIn.Xaml.Core.BindingSpec)
using StandIn.Xaml.Core;

namespace Windows.UI.Xaml.Data
{
    public abstract class BindingBase : BindingSpec
    {
    }
}
