// Stand-in for Silverlight's System.Windows.Expression (base of binding expressions; the binding engine is the shared
// StandIn.Xaml.Core.BindingCore).
using StandIn.Xaml.Core;

namespace System.Windows
{
    public abstract class Expression : BindingCore
    {
    }
}
