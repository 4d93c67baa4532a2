// Stand-in for Silverlight's System.Windows.Data.BindingBase (FallbackValue, StringFormat, TargetNullValue: the shared
// StandIn.Xaml.Core.BindingSpec).
using StandIn.Xaml.Core;

namespace System.Windows.Data
{
    public abstract class BindingBase : BindingSpec
    {
    }
}
