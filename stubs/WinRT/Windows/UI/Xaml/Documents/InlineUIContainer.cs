// Stand-in for Windows.UI.Xaml.Documents.InlineUIContainer (Windows Runtime): an element inside text.
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Documents
{
    [ContentProperty("Child")]
    public sealed class InlineUIContainer : Inline
    {
        public UIElement Child { get; set; }

        internal override string PlainText => Child == null ? string.Empty : StandIn.WinRT.PageText.SubtreeText(Child);
    }
}
