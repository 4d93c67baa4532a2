// Stand-in for Windows.UI.Xaml.Controls.ZoomMode (Windows Runtime): whether a ScrollViewer lets the user zoom.
namespace Windows.UI.Xaml.Controls
{
    public enum ZoomMode
    {
        Disabled = 0,
        Enabled = 1,
    }
}
