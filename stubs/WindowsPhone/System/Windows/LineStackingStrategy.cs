// Stand-in for Silverlight's System.Windows.LineStackingStrategy.
namespace System.Windows
{
    public enum LineStackingStrategy
    {
        MaxHeight = 0,
        BlockLineHeight = 1,
    }
}
