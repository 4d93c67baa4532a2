// Stand-in for Silverlight's System.Windows.TextTrimming.
namespace System.Windows
{
    public enum TextTrimming
    {
        None = 0,
        WordEllipsis = 2,
    }
}
