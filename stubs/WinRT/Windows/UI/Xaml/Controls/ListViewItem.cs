// Stand-in for Windows.UI.Xaml.Controls.ListViewItem (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public class ListViewItem : Primitives.SelectorItem
    {
    }
}
