// Stand-in for Silverlight's System.Windows.Documents.Inline.
namespace System.Windows.Documents
{
    public abstract class Inline : TextElement
    {
        public TextDecorationCollection TextDecorations { get; set; }
    }
}
