// Stand-in for SharpDX.Direct2D1.RenderTarget (SharpDX.Direct2D1): draws rectangles, text and bitmaps with
// SkiaSharp; what is drawn between BeginDraw and EndDraw is in the target's pixels after EndDraw.
using System.Collections.Generic;
using SharpDX.DirectWrite;
using SkiaSharp;

namespace SharpDX.Direct2D1
{
    public class RenderTarget : ComObject
    {
        internal RenderTarget(SKCanvas canvas)
        {
            this.Canvas = canvas;
        }

        public TextAntialiasMode TextAntialiasMode { get; set; }

        internal SKCanvas Canvas { get; private set; }

        public void BeginDraw()
        {
            this.Canvas.Save();
        }

        public void EndDraw()
        {
            this.Canvas.Restore();
            this.Canvas.Flush();
        }

        public void Clear(Color4 clearColor)
        {
            this.Canvas.Clear(clearColor.ToSKColor());
        }

        public void FillRectangle(RectangleF rect, SolidColorBrush brush)
        {
            using (var paint = new SKPaint { Color = brush.Color.ToSKColor(), IsAntialias = true })
            {
                this.Canvas.DrawRect(rect.ToSKRect(), paint);
            }
        }

        /// <summary>
        /// Writes the text in the layout box: lines start at its left edge (Leading), the first at its top (Near),
        /// broken between words to fit its width (Wrap); what runs past the box is clipped.
        /// </summary>
        public void DrawText(string text, TextFormat textFormat, RectangleF layoutRect, SolidColorBrush defaultForegroundBrush)
        {
            SKFont font = textFormat.Font;
            font.Edging = this.TextAntialiasMode == TextAntialiasMode.Cleartype ? SKFontEdging.SubpixelAntialias : SKFontEdging.Antialias;
            using (var paint = new SKPaint { Color = defaultForegroundBrush.Color.ToSKColor(), IsAntialias = true })
            {
                this.Canvas.Save();
                this.Canvas.ClipRect(layoutRect.ToSKRect());
                float baseline = layoutRect.Y - font.Metrics.Ascent;
                foreach (string line in WrapLines(text ?? string.Empty, font, layoutRect.Width))
                {
                    this.Canvas.DrawText(line, layoutRect.X, baseline, SKTextAlign.Left, font, paint);
                    baseline += font.Spacing;
                }

                this.Canvas.Restore();
            }
        }

        /// <summary>Draws the bitmap scaled into the rectangle, at the opacity given (0 to 1).</summary>
        public void DrawBitmap(Bitmap bitmap, RectangleF destinationRectangle, float opacity, BitmapInterpolationMode interpolationMode)
        {
            using (var paint = new SKPaint { Color = SKColors.White.WithAlpha((byte)(System.Math.Clamp(opacity, 0f, 1f) * 255f)) })
            {
                this.Canvas.DrawImage(bitmap.Image, destinationRectangle.ToSKRect(), new SKSamplingOptions(interpolationMode == BitmapInterpolationMode.Linear ? SKFilterMode.Linear : SKFilterMode.Nearest), paint);
            }
        }

        /// <summary>Draws the bitmap at the top-left corner at its own size.</summary>
        public void DrawBitmap(Bitmap bitmap, float opacity, BitmapInterpolationMode interpolationMode)
        {
            this.DrawBitmap(bitmap, new RectangleF(0f, 0f, bitmap.Image.Width, bitmap.Image.Height), opacity, interpolationMode);
        }

        protected override void Release()
        {
            this.Canvas.Dispose();
        }

        private static IEnumerable<string> WrapLines(string text, SKFont font, float width)
        {
            string line = null;
            foreach (string word in text.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
            {
                string longer = line == null ? word : line + " " + word;
                if (line != null && font.MeasureText(longer) > width)
                {
                    yield return line;
                    longer = word;
                }

                line = longer;
            }

            if (line != null)
            {
                yield return line;
            }
        }
    }
}
