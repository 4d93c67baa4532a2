// Stand-in for Windows.UI.Xaml.Controls.ScrollMode (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public enum ScrollMode
    {
        Disabled = 0,
        Enabled = 1,
        Auto = 2,
    }
}
