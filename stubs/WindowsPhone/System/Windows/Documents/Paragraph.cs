// Stand-in for Silverlight's System.Windows.Documents.Paragraph.
using System.Windows.Markup;

namespace System.Windows.Documents
{
    [ContentProperty("Inlines")]
    public sealed class Paragraph : Block
    {
        public Paragraph()
        {
            Inlines = new InlineCollection(this);
        }

        public InlineCollection Inlines { get; }

        internal override string PlainText => Inlines.PlainText;
    }
}
