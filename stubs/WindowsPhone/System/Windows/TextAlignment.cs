// Stand-in for Silverlight's System.Windows.TextAlignment.
namespace System.Windows
{
    public enum TextAlignment
    {
        Center = 0,
        Left = 1,
        Right = 2,
        Justify = 3,
    }
}
