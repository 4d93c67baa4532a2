using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Nokia.TileRendering.Templates.NowPlaying
{
    /// <summary>
    /// The now playing tile: the cover art filling the tile, with the track's title (and, on the
    /// large tile, its artist) along the bottom.
    /// </summary>
    public abstract class NowPlayingTemplate : TileTemplate
    {
        public BitmapImage Image { get; set; }

        public string TextLine1 { get; set; }

        protected override void BuildContent(Grid root, Size size)
        {
            if (Image != null)
            {
                root.Children.Add(new Image { Source = Image, Stretch = Stretch.UniformToFill, Width = size.Width, Height = size.Height });
            }

            var textPanel = new StackPanel { VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(12, 0, 12, 8) };
            foreach (var line in Lines())
            {
                if (!string.IsNullOrEmpty(line))
                {
                    textPanel.Children.Add(new TextBlock { Text = line, Foreground = new SolidColorBrush(Colors.White), TextTrimming = TextTrimming.WordEllipsis });
                }
            }

            root.Children.Add(textPanel);
        }

        protected virtual string[] Lines()
        {
            return new[] { TextLine1 };
        }
    }
}
