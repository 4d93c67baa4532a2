// Stand-in for Silverlight's System.Windows.Media.Animation.DoubleKeyFrame.
namespace System.Windows.Media.Animation
{
    public abstract class DoubleKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }

        public double Value { get; set; }
    }
}
