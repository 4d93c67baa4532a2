// Stand-in for SharpDX.Color (SharpDX.Mathematics): a colour of four bytes, usable wherever a Color4 is asked for.
namespace SharpDX
{
    public struct Color
    {
        public static readonly Color White = new Color(255, 255, 255, 255);

        public static readonly Color Black = new Color(0, 0, 0, 255);

        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b, byte a)
        {
            this.R = r;
            this.G = g;
            this.B = b;
            this.A = a;
        }

        public static implicit operator Color4(Color color)
        {
            return new Color4(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
        }
    }
}
