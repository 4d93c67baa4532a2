// Stand-in for Windows.UI.Xaml.Media.TileBrush (Windows Runtime): a brush that paints a picture, stretched as Stretch says.
namespace Windows.UI.Xaml.Media
{
    public abstract class TileBrush : Brush
    {
        public Stretch Stretch { get; set; } = Stretch.Fill;
    }
}
