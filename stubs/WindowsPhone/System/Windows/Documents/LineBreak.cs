// Stand-in for Silverlight's System.Windows.Documents.LineBreak.
namespace System.Windows.Documents
{
    public sealed class LineBreak : Inline
    {
        internal override string PlainText => "\n";
    }
}
