// Stand-in support: the direction a binding carries values in (the hosts' BindingMode, host-neutral).
namespace StandIn.Xaml.Core
{
    public enum BindingFlow
    {
        OneWay,
        OneTime,
        TwoWay,
    }
}
