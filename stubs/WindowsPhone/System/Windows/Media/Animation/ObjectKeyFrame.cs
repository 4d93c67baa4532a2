// Stand-in for Silverlight's System.Windows.Media.Animation.ObjectKeyFrame.
namespace System.Windows.Media.Animation
{
    public abstract class ObjectKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }

        public object Value { get; set; }
    }
}
