// Stand-in support: a style or control template of either host, which names the element type its setters' properties belong to.
using System;

namespace StandIn.Xaml.Core
{
    public interface ITargetTyped
    {
        Type TargetType { get; }
    }
}
