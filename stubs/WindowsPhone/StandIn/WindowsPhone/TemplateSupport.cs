// Stand-in support: marks the elements a control template built with their control (for TemplateBinding and parts).
using System.Windows;

namespace StandIn.WindowsPhone
{
    internal static class TemplateSupport
    {
        public static void MarkTemplated(UIElement root, DependencyObject control)
        {
            Mark(root, control);
            if (root is FrameworkElement fe && fe.NameTable != null)
            {
                foreach (var named in fe.NameTable.Values)
                {
                    if (named is FrameworkElement element && element.TemplatedParentInternal == null) Mark(element, control);
                }
            }
        }

        private static void Mark(UIElement element, DependencyObject control)
        {
            if (element is FrameworkElement fe)
            {
                if (fe.TemplatedParentInternal != null) return;
                fe.TemplatedParentInternal = control;
                fe.RefreshAllBindings();
            }
            foreach (var child in element.VisualChildren) Mark(child, control);
        }
    }
}
