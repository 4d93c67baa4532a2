// Stand-in support: what holds resources on either host (resource dictionary, element, application): its own entries and merged
// dictionaries, without the theme behind them.
namespace StandIn.Xaml.Core
{
    public interface IResourceScope
    {
        bool TryGetLocalResource(object key, out object value);
    }
}
