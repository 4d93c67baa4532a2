// Stand-in for Windows.UI.Xaml.Media.ImageBrush (Windows Runtime).
namespace Windows.UI.Xaml.Media
{
    public sealed class ImageBrush : Brush
    {
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ImageBrush), null);

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public Stretch Stretch { get; set; }
    }
}
