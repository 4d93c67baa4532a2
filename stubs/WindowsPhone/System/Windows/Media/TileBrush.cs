// Stand-in for Silverlight's System.Windows.Media.TileBrush.
namespace System.Windows.Media
{
    public abstract class TileBrush : Brush
    {
        public Stretch Stretch { get; set; } = Stretch.Fill;

        public AlignmentX AlignmentX { get; set; } = AlignmentX.Center;

        public AlignmentY AlignmentY { get; set; } = AlignmentY.Center;
    }
}
