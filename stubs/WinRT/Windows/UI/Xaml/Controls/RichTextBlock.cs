// Stand-in for Windows.UI.Xaml.Controls.RichTextBlock (Windows Runtime): read-only rich text (its
// paragraphs' text is what `show` prints).
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Controls
{
    [ContentProperty("Blocks")]
    public sealed class RichTextBlock : RichTextBox
    {
    }
}
