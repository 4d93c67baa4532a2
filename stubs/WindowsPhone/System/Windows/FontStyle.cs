// Stand-in for Silverlight's System.Windows.FontStyle.
namespace System.Windows
{
    public struct FontStyle
    {
        internal FontStyle(int style)
        {
            Style = style;
        }

        internal int Style { get; }
    }
}
