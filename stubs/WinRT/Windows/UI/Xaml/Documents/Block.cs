// Stand-in for Windows.UI.Xaml.Documents.Block. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Documents
{
    public abstract class Block : TextElement
    {
        public TextAlignment TextAlignment { get; set; }
    }
}
