// Stand-in for Windows.UI.Xaml.TextDecorationCollection. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Documents
{
    public sealed class TextDecorationCollection
    {
    }
}
