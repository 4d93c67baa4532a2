// Stand-in for Windows.UI.Xaml.Documents.Inline. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Documents
{
    public abstract class Inline : TextElement
    {
        public TextDecorationCollection TextDecorations { get; set; }
    }
}
