// Stand-in for SharpDX.DirectWrite.TextFormat (SharpDX.Direct2D1): a font family and size with the layout
// settings RenderTarget.DrawText follows. A family this machine lacks falls back to its default font.
using SkiaSharp;

namespace SharpDX.DirectWrite
{
    public class TextFormat : ComObject
    {
        public TextFormat(Factory factory, string fontFamilyName, float fontSize)
        {
            this.Font = new SKFont(SKTypeface.FromFamilyName(fontFamilyName) ?? SKTypeface.Default, fontSize);
        }

        public TextAlignment TextAlignment { get; set; }

        public ParagraphAlignment ParagraphAlignment { get; set; }

        public WordWrapping WordWrapping { get; set; }

        internal SKFont Font { get; private set; }

        protected override void Release()
        {
            this.Font.Dispose();
        }
    }
}
