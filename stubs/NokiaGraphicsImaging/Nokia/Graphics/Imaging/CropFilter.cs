// Stand-in for Nokia.Graphics.Imaging.CropFilter (imaging SDK): the part of the image inside a rectangle.
using System;
using System.Threading.Tasks;
using StandIn.Imaging;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class CropFilter : FilterBase
    {
        public CropFilter()
        {
        }

        public CropFilter(Rect cropArea)
        {
            CropArea = cropArea;
        }

        public Rect CropArea { get; set; }

        public override Task<Frame> ApplyAsync(Frame frame)
        {
            int left = Math.Max(0, (int)Math.Round(CropArea.X));
            int top = Math.Max(0, (int)Math.Round(CropArea.Y));
            int width = Math.Min(frame.Width - left, (int)Math.Round(CropArea.Width));
            int height = Math.Min(frame.Height - top, (int)Math.Round(CropArea.Height));
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentOutOfRangeException("CropArea", "The crop area lies outside the image.");
            }

            var cropped = new Frame(width, height, null);
            for (int y = 0; y < height; y++)
            {
                Array.Copy(frame.Pixels, ((top + y) * frame.Width) + left, cropped.Pixels, y * width, width);
            }

            return Task.FromResult(cropped);
        }
    }
}
