// Stand-in support: a style setter of either host, which keeps a property name XAML gave when the property can only be resolved
// against the styled element's type.
namespace StandIn.Xaml.Core
{
    public interface IStyleSetter
    {
        string PropertyName { set; }
    }
}
