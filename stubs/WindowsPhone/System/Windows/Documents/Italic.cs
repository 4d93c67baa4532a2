// Stand-in for Silverlight's System.Windows.Documents.Italic.
namespace System.Windows.Documents
{
    public sealed class Italic : Span
    {
    }
}
