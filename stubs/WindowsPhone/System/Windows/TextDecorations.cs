// Stand-in for Silverlight's System.Windows.TextDecorations.
namespace System.Windows
{
    public static class TextDecorations
    {
        public static TextDecorationCollection Underline { get; } = new TextDecorationCollection("Underline");
    }
}
