// Stand-in for Windows.UI.Xaml.Controls.ItemClickEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
