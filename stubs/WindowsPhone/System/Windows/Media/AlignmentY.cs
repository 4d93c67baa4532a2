// Stand-in for Silverlight's System.Windows.Media.AlignmentY.
namespace System.Windows.Media
{
    public enum AlignmentY
    {
        Top = 0,
        Center = 1,
        Bottom = 2,
    }
}
