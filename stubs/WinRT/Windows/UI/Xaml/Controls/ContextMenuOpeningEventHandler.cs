// Stand-in for Windows.UI.Xaml.Controls.ContextMenuOpeningEventHandler. (Windows Runtime)
namespace Windows.UI.Xaml.Controls
{
    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuEventArgs e);
}
