// Stand-in for Windows.Foundation.Point (Windows Runtime).
namespace Windows.Foundation
{
    public struct Point
    {
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public override string ToString()
        {
            return this.X + "," + this.Y;
        }
    }
}
