// Stand-in for Windows.UI.Xaml.Documents.Underline. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Documents
{
    public sealed class Underline : Span
    {
    }
}
