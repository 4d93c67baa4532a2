// Stand-in for Windows.UI.Xaml.Controls.BackClickEventArgs (Windows 8.1).
namespace Windows.UI.Xaml.Controls
{
    public sealed class BackClickEventArgs
    {
        public bool Handled { get; set; }
    }
}
