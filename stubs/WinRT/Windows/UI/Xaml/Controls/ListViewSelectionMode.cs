// Stand-in for Windows.UI.Xaml.Controls.ListViewSelectionMode (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public enum ListViewSelectionMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
        Extended = 3,
    }
}
