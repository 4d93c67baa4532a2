// Stand-in for Windows.Foundation.Collections.IPropertySet (Windows Runtime).
namespace Windows.Foundation.Collections
{
    public interface IPropertySet : IObservableMap<string, object>
    {
    }
}
