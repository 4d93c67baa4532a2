// Stand-in for Windows.UI.Xaml.Controls.GridView (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public class GridView : ListViewBase
    {
        protected override DependencyObject GetContainerForItemOverride() => new GridViewItem();
    }
}
