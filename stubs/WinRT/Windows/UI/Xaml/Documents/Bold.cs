// Stand-in for Windows.UI.Xaml.Documents.Bold. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Documents
{
    public sealed class Bold : Span
    {
    }
}
