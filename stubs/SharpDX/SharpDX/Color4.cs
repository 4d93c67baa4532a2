// Stand-in for SharpDX.Color4 (SharpDX.Mathematics): a colour of four floats from 0 to 1 (red, green, blue, alpha).
using System;
using SkiaSharp;

namespace SharpDX
{
    public struct Color4
    {
        public float Red;
        public float Green;
        public float Blue;
        public float Alpha;

        public Color4(float red, float green, float blue, float alpha)
        {
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
            this.Alpha = alpha;
        }

        internal SKColor ToSKColor()
        {
            return new SKColor(ToByte(this.Red), ToByte(this.Green), ToByte(this.Blue), ToByte(this.Alpha));
        }

        private static byte ToByte(float value)
        {
            return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f);
        }
    }
}
