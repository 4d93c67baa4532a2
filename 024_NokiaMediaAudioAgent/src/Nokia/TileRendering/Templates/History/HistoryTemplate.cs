using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Nokia.TileRendering.Templates.History
{
    /// <summary>
    /// The history tile: the covers of recently played music in a grid, left to right and top to
    /// bottom; empty slots stay blank.
    /// </summary>
    public abstract class HistoryTemplate : TileTemplate
    {
        protected abstract int Columns { get; }

        protected abstract BitmapImage[] Images { get; }

        protected override void BuildContent(Grid root, Size size)
        {
            var images = Images;
            var rows = (int)Math.Ceiling(images.Length / (double)Columns);
            var cellWidth = size.Width / Columns;
            var cellHeight = size.Height / Math.Max(1, rows);
            for (var i = 0; i < images.Length; i++)
            {
                if (images[i] == null)
                {
                    continue;
                }

                root.Children.Add(new Image
                {
                    Source = images[i],
                    Stretch = Stretch.UniformToFill,
                    Width = cellWidth,
                    Height = cellHeight,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Margin = new Thickness((i % Columns) * cellWidth, (i / Columns) * cellHeight, 0, 0)
                });
            }
        }
    }
}
