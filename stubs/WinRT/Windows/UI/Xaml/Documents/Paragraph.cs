// Stand-in for Windows.UI.Xaml.Documents.Paragraph. (Windows Runtime)
using System;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Documents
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
