// Stand-in for Silverlight's System.Windows.Media.GeneralTransform (no layout here: points map to themselves).
namespace System.Windows.Media
{
    public abstract class GeneralTransform : DependencyObject
    {
        public virtual Point Transform(Point point) => point;

        public virtual bool TryTransform(Point inPoint, out Point outPoint)
        {
            outPoint = Transform(inPoint);
            return true;
        }

        public virtual Rect TransformBounds(Rect rect) => rect;

        public virtual GeneralTransform Inverse => this;
    }
}
