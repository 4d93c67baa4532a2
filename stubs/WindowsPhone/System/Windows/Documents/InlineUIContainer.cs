// Stand-in for Silverlight's System.Windows.Documents.InlineUIContainer.
using System.Windows.Markup;

namespace System.Windows.Documents
{
    [ContentProperty("Child")]
    public sealed class InlineUIContainer : Inline
    {
        public UIElement Child { get; set; }

        internal override string PlainText => "";
    }
}
