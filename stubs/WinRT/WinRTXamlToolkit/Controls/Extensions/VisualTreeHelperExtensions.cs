// Stand-in for WinRTXamlToolkit.Controls.Extensions.VisualTreeHelperExtensions: walks the element tree.
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;

namespace WinRTXamlToolkit.Controls.Extensions
{
    public static class VisualTreeHelperExtensions
    {
        public static IEnumerable<DependencyObject> GetChildren(this DependencyObject parent)
        {
            return (parent as UIElement)?.VisualChildren.Cast<DependencyObject>() ?? Enumerable.Empty<DependencyObject>();
        }

        public static IEnumerable<DependencyObject> GetDescendants(this DependencyObject start)
        {
            foreach (var child in start.GetChildren())
            {
                yield return child;
                foreach (var descendant in child.GetDescendants())
                {
                    yield return descendant;
                }
            }
        }

        public static IEnumerable<T> GetDescendantsOfType<T>(this DependencyObject start) where T : DependencyObject
        {
            return start.GetDescendants().OfType<T>();
        }

        public static T GetFirstDescendantOfType<T>(this DependencyObject start) where T : DependencyObject
        {
            return start.GetDescendantsOfType<T>().FirstOrDefault();
        }
    }
}
