using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Nokia.TileRendering
{
    /// <summary>
    /// Base of the tile templates: a control laid out at the tile's size and drawn into the tile's
    /// image. Each template builds its content from the values set on it when it is rendered.
    /// </summary>
    public abstract class TileTemplate : UserControl
    {
        /// <summary>
        /// Builds the template's content for the given size.
        /// </summary>
        public void Prepare(Size size)
        {
            Width = size.Width;
            Height = size.Height;
            var root = new Grid { Width = size.Width, Height = size.Height, Background = new SolidColorBrush(Colors.Transparent) };
            BuildContent(root, size);
            Content = root;
        }

        protected abstract void BuildContent(Grid root, Size size);
    }
}
