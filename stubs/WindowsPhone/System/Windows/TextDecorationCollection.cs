// Stand-in for Silverlight's System.Windows.TextDecorationCollection.
namespace System.Windows
{
    public sealed class TextDecorationCollection
    {
        internal TextDecorationCollection(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        internal static TextDecorationCollection FromXamlText(string text) => string.Equals(text, "Underline", StringComparison.OrdinalIgnoreCase) ? TextDecorations.Underline : null;
    }
}
