// Stand-in support: either host's Application as the shared XAML host sees it: the names its App.xaml registers and its resources
// (with what stands behind them).
using System.Collections.Generic;

namespace StandIn.Xaml.Core
{
    public interface IXamlApplication : IResourceScope
    {
        Dictionary<string, object> NameTable { get; }

        bool TryGetResource(object key, out object value);

        /// <summary>Raises Application.UnhandledException; true when a handler handled it.</summary>
        bool OfferUnhandledException(System.Exception exception);
    }
}
