// Stand-in for Silverlight's System.Windows.Controls.ItemsPresenter: the place in an ItemsControl's template where its
// items panel goes (no layout here).
namespace System.Windows.Controls
{
    public class ItemsPresenter : FrameworkElement
    {
    }
}
