// Stand-in for Windows.UI.Xaml.Media.GeneralTransform (Windows Runtime) (no layout here: points map to themselves).
using System;
using Windows.Foundation;
namespace Windows.UI.Xaml.Media
{
    public abstract class GeneralTransform : DependencyObject
    {
        public virtual Point Transform(Point point) => point;

        public Point TransformPoint(Point point) => Transform(point);

        public virtual bool TryTransform(Point inPoint, out Point outPoint)
        {
            outPoint = Transform(inPoint);
            return true;
        }

        public virtual Rect TransformBounds(Rect rect) => rect;

        public virtual GeneralTransform Inverse => this;
    }
}
