// Stand-in for the phone toolkit's Microsoft.Phone.Controls.ContextMenuService (ContextMenu attached to an element; Hold opens it).
using System.Windows;

namespace Microsoft.Phone.Controls
{
    public static class ContextMenuService
    {
        public static readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(ContextMenu), typeof(ContextMenuService), new PropertyMetadata(null, OnContextMenuChanged));

        public static ContextMenu GetContextMenu(DependencyObject element) => (ContextMenu)element.GetValue(ContextMenuProperty);

        public static void SetContextMenu(DependencyObject element, ContextMenu value) => element.SetValue(ContextMenuProperty, value);

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ContextMenu menu)
            {
                menu.Owner = d;
                if (d is FrameworkElement owner) owner.AddInheritanceChild(menu);
            }
            if (d is UIElement element && e.OldValue == null && e.NewValue != null)
            {
                element.Hold += (s, args) =>
                {
                    var current = GetContextMenu(element);
                    if (current == null || args.Handled) return;
                    args.Handled = true;
                    current.IsOpen = true;
                };
            }
        }
    }
}
