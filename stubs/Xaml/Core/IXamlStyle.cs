// Stand-in support: a style of either host: the type it is for and its setters, BasedOn styles' first.
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public interface IXamlStyle : ITargetTyped
    {
        IEnumerable<IStyleSetter> StyleSetters { get; }
    }
}
