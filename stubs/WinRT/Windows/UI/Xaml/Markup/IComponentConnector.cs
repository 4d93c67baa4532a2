// Stand-in for Windows.UI.Xaml.Markup.IComponentConnector (Windows Runtime).
namespace Windows.UI.Xaml.Markup
{
    public interface IComponentConnector
    {
        void Connect(int connectionId, object target);
    }
}
