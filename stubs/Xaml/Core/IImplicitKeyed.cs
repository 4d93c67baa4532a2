// Stand-in support: a resource of either host that has a key without x:Key (a style's target type, a data template's data type).
namespace StandIn.Xaml.Core
{
    public interface IImplicitKeyed
    {
        object ImplicitKey { get; }
    }
}
