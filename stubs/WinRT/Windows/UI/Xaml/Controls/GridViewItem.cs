// Stand-in for Windows.UI.Xaml.Controls.GridViewItem (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public class GridViewItem : Primitives.SelectorItem
    {
    }
}
