// Stand-in for Windows.UI.Xaml.Documents.Span. (Windows Runtime)
using System;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Documents
{
    [ContentProperty("Inlines")]
    public class Span : Inline
    {
        public Span()
        {
            Inlines = new InlineCollection(this);
        }

        public InlineCollection Inlines { get; }

        internal override string PlainText => Inlines.PlainText;
    }
}
