// Stand-in for Windows.Foundation.Size (Windows Runtime).
namespace Windows.Foundation
{
    public struct Size
    {
        public Size(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        public static Size Empty
        {
            get { return new Size(double.NegativeInfinity, double.NegativeInfinity); }
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public bool IsEmpty
        {
            get { return this.Width < 0; }
        }

        public override string ToString()
        {
            return this.Width + "," + this.Height;
        }
    }
}
