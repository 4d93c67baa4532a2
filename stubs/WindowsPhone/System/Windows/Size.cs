// Stand-in for Silverlight's System.Windows.Size.
namespace System.Windows
{
    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public static Size Empty => new Size(double.NegativeInfinity, double.NegativeInfinity);

        public bool IsEmpty => Width < 0;

        public override string ToString() => Width + "," + Height;

        public static bool operator ==(Size left, Size right) => left.Width == right.Width && left.Height == right.Height;

        public static bool operator !=(Size left, Size right) => !(left == right);

        public override bool Equals(object obj) => obj is Size other && this == other;

        public override int GetHashCode() => Width.GetHashCode() ^ Height.GetHashCode();
    }
}
