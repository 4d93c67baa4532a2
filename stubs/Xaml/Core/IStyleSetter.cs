// Stand-in support: a style setter of either host: its property (or the name XAML gave, resolved against the styled element's type)
// and its value (XAML text converted when applied).
using System;

namespace StandIn.Xaml.Core
{
    public interface IStyleSetter
    {
        string PropertyName { set; }

        PropertyCore ResolveProperty(Type elementType);

        object ValueFor(PropertyCore dp);
    }
}
