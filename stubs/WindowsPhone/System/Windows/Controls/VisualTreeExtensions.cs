// Stand-in for the phone toolkit's System.Windows.Controls.VisualTreeExtensions: walks the visual tree.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public static class VisualTreeExtensions
    {
        /// <summary>The element's direct children in the visual tree (its template's root, a panel's children).</summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(this DependencyObject element)
        {
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                yield return VisualTreeHelper.GetChild(element, i);
            }
        }

        /// <summary>All elements below the element in the visual tree, depth first.</summary>
        public static IEnumerable<DependencyObject> GetVisualDescendants(this DependencyObject element)
        {
            foreach (var child in element.GetVisualChildren())
            {
                yield return child;
                foreach (var descendant in child.GetVisualDescendants())
                {
                    yield return descendant;
                }
            }
        }
    }
}
