// Stand-in for Silverlight's System.Windows.Documents.Underline.
namespace System.Windows.Documents
{
    public sealed class Underline : Span
    {
    }
}
