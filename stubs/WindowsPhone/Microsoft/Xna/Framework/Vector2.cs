// Stand-in for Microsoft.Xna.Framework.Vector2 (XNA on Windows Phone): a two-component float vector.
namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;

        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public Vector2(float value)
        {
            X = value;
            Y = value;
        }

        public static Vector2 Zero { get { return new Vector2(0f, 0f); } }

        public float Length()
        {
            return (float)System.Math.Sqrt(X * X + Y * Y);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }

        public static Vector2 operator *(Vector2 a, float scale) { return new Vector2(a.X * scale, a.Y * scale); }
    }
}
