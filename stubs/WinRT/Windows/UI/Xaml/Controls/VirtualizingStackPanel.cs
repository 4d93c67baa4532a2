// Stand-in for Windows.UI.Xaml.Controls.VirtualizingStackPanel (Windows Runtime): every item is made.
namespace Windows.UI.Xaml.Controls
{
    public sealed class VirtualizingStackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }
}
