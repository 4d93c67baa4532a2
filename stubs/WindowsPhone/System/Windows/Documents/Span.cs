// Stand-in for Silverlight's System.Windows.Documents.Span.
using System.Windows.Markup;

namespace System.Windows.Documents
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
