// Stand-in for Windows.UI.Xaml.Documents.Italic. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Documents
{
    public sealed class Italic : Span
    {
    }
}
