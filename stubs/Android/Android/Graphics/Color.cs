// Stand-in for Xamarin.Android's Android.Graphics.Color (an ARGB value).
namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b)
            : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = unchecked((int)(((uint)a << 24) | ((uint)(r & 255) << 16) | ((uint)(g & 255) << 8) | (uint)(b & 255)));
        }

        public byte A { get { return (byte)(_argb >> 24); } }
        public byte R { get { return (byte)(_argb >> 16); } }
        public byte G { get { return (byte)(_argb >> 8); } }
        public byte B { get { return (byte)_argb; } }

        public int ToArgb()
        {
            return _argb;
        }

        public static implicit operator int(Color color)
        {
            return color._argb;
        }

        public static Color Black { get { return new Color(unchecked((int)0xff000000)); } }
        public static Color White { get { return new Color(unchecked((int)0xffffffff)); } }
        public static Color Transparent { get { return new Color(0); } }
        public static Color Red { get { return new Color(unchecked((int)0xffff0000)); } }
        public static Color Gray { get { return new Color(unchecked((int)0xff888888)); } }
        public static Color DarkGray { get { return new Color(unchecked((int)0xff444444)); } }
        public static Color LightGray { get { return new Color(unchecked((int)0xffcccccc)); } }

        public static Color ParseColor(string colorString)
        {
            return new Color(StandIn.Android.ResourceTable.ParseColor(colorString));
        }

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color(red, green, blue, alpha);
        }

        public static Color Rgb(int red, int green, int blue)
        {
            return new Color(red, green, blue);
        }

        public static int GetAlphaComponent(int color) { return (color >> 24) & 255; }
        public static int GetRedComponent(int color) { return (color >> 16) & 255; }
        public static int GetGreenComponent(int color) { return (color >> 8) & 255; }
        public static int GetBlueComponent(int color) { return color & 255; }

        public override string ToString()
        {
            return "#" + ((uint)_argb).ToString("x8");
        }
    }
}
