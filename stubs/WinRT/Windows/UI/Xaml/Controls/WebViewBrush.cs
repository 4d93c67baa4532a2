// Stand-in for Windows.UI.Xaml.Controls.WebViewBrush (Windows Runtime): a brush painted with a snapshot of a WebView
// (no rendering here: Redraw only records that a snapshot was asked for).
namespace Windows.UI.Xaml.Controls
{
    public sealed class WebViewBrush : Windows.UI.Xaml.Media.TileBrush
    {
        public string SourceName { get; set; }

        public int RedrawCount { get; private set; }

        public void Redraw()
        {
            RedrawCount++;
        }

        public void SetSource(WebView source)
        {
            SourceName = source == null ? null : source.Name;
        }
    }
}
