// Stand-in for Windows.UI.Xaml.Controls.ListView (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public class ListView : ListViewBase
    {
        protected override DependencyObject GetContainerForItemOverride() => new ListViewItem();
    }
}
