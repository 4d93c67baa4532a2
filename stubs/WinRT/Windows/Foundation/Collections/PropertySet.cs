// Stand-in for Windows.Foundation.Collections.PropertySet (Windows Runtime).
namespace Windows.Foundation.Collections
{
    public sealed class PropertySet : ObservableMapBase
    {
    }
}
