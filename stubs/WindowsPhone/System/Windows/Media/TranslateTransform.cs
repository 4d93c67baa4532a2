// Stand-in for Silverlight's System.Windows.Media.TranslateTransform (values stored; there is no rendering).
namespace System.Windows.Media
{
    public sealed class TranslateTransform : Transform
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}
