// Stand-in for Windows.UI.Xaml.Media.VisualTreeHelper (Windows Runtime) (over the stand-in's element tree).
using System;
using Windows.Foundation;
using System.Collections.Generic;
using System.Linq;

namespace Windows.UI.Xaml.Media
{
    public static class VisualTreeHelper
    {
        public static DependencyObject GetParent(DependencyObject reference) => (reference as UIElement)?.VisualParent;

        public static int GetChildrenCount(DependencyObject reference) => (reference as UIElement)?.VisualChildren.Count() ?? 0;

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            var children = (reference as UIElement)?.VisualChildren.ToList() ?? new List<UIElement>();
            if (childIndex < 0 || childIndex >= children.Count) throw new ArgumentOutOfRangeException(nameof(childIndex));
            return children[childIndex];
        }

        public static IEnumerable<UIElement> FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree) => Enumerable.Empty<UIElement>();

        public static IEnumerable<UIElement> FindElementsInHostCoordinates(Rect intersectingRect, UIElement subtree) => Enumerable.Empty<UIElement>();

        public static IEnumerable<Controls.Primitives.Popup> GetOpenPopups() => StandIn.WinRT.PopupTracker.Open;
    }
}
