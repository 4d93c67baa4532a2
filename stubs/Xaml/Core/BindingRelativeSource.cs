// Stand-in support: which relative source a binding names (the hosts' RelativeSource, host-neutral).
namespace StandIn.Xaml.Core
{
    public enum BindingRelativeSource
    {
        None,
        Self,
        TemplatedParent,
    }
}
