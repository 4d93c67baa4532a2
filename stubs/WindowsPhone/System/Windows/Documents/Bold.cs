// Stand-in for Silverlight's System.Windows.Documents.Bold.
namespace System.Windows.Documents
{
    public sealed class Bold : Span
    {
    }
}
