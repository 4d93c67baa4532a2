// Stand-in for Windows.Foundation.Rect (Windows Runtime).
using System;

namespace Windows.Foundation
{
    public struct Rect
    {
        public Rect(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public Rect(Point point, Size size)
            : this(point.X, point.Y, size.Width, size.Height)
        {
        }

        public Rect(Point point1, Point point2)
            : this(Math.Min(point1.X, point2.X), Math.Min(point1.Y, point2.Y), Math.Abs(point2.X - point1.X), Math.Abs(point2.Y - point1.Y))
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double Left
        {
            get { return this.X; }
        }

        public double Top
        {
            get { return this.Y; }
        }

        public double Right
        {
            get { return this.X + this.Width; }
        }

        public double Bottom
        {
            get { return this.Y + this.Height; }
        }

        /// <summary>Becomes the overlap of this rectangle and rect (an empty rectangle when they do not overlap).</summary>
        public void Intersect(Rect rect)
        {
            double left = global::System.Math.Max(X, rect.X);
            double top = global::System.Math.Max(Y, rect.Y);
            double right = global::System.Math.Min(X + Width, rect.X + rect.Width);
            double bottom = global::System.Math.Min(Y + Height, rect.Y + rect.Height);
            if (right < left || bottom < top)
            {
                X = Y = 0;
                Width = Height = 0;
                return;
            }

            X = left;
            Y = top;
            Width = right - left;
            Height = bottom - top;
        }

        public bool Contains(Point point)
        {
            return point.X >= this.X && point.X <= this.Right && point.Y >= this.Y && point.Y <= this.Bottom;
        }

        public override string ToString()
        {
            return this.X + "," + this.Y + "," + this.Width + "," + this.Height;
        }
    }
}
