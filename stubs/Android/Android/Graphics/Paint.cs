// Stand-in for android.graphics.Paint (settings are kept; text is measured at half the text size per character).
namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
            AntiAlias = (flags & PaintFlags.AntiAlias) != 0;
        }

        public PaintFlags Flags { get; set; }

        public bool AntiAlias { get; set; }

        public Color Color { get; set; }

        public int Alpha { get; set; } = 255;

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; } = 12;

        public Typeface Typeface { get; private set; }

        public bool FilterBitmap { get; set; }

        public bool Dither { get; set; }

        private Style _style = Style.Fill;

        public void SetStyle(Style style) { _style = style; }

        public Shader SetShader(Shader shader) { return shader; }

        public ColorFilter SetColorFilter(ColorFilter filter) { return filter; }

        public Xfermode SetXfermode(Xfermode mode) { return mode; }

        public Typeface SetTypeface(Typeface typeface) { Typeface = typeface; return typeface; }

        public void SetShadowLayer(float radius, float dx, float dy, Color shadowColor) { }

        public void SetARGB(int a, int r, int g, int b) { Color = new Color(r, g, b, a); }

        public float MeasureText(string text)
        {
            return (text ?? string.Empty).Length * TextSize / 2f;
        }

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Set(0, (int)-TextSize, (int)((end - start) * TextSize / 2f), 0);
        }

        public sealed class Style : Java.Lang.Object
        {
            private Style()
            {
            }

            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
            public static readonly Style FillAndStroke = new Style();
        }
    }
}
