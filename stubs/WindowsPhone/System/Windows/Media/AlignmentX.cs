// Stand-in for Silverlight's System.Windows.Media.AlignmentX.
namespace System.Windows.Media
{
    public enum AlignmentX
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }
}
