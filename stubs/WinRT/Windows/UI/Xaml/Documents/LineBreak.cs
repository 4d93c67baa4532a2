// Stand-in for Windows.UI.Xaml.Documents.LineBreak. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Documents
{
    public sealed class LineBreak : Inline
    {
        internal override string PlainText => "\n";
    }
}
