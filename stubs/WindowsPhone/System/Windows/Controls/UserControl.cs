// Stand-in for Silverlight's System.Windows.Controls.UserControl.
using System.Collections.Generic;
using System.Windows.Markup;

namespace System.Windows.Controls
{
    [ContentProperty("Content")]
    public class UserControl : Control
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(UIElement), typeof(UserControl), new PropertyMetadata(null, OnContentChanged));

        public UserControl()
        {
        }

        public UIElement Content
        {
            get => (UIElement)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                foreach (var child in base.VisualChildren) yield return child;
                if (Content != null) yield return Content;
            }
        }

        private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as UIElement)?.SetVisualParent(null);
            (e.NewValue as UIElement)?.SetVisualParent((UIElement)d);
        }
    }
}
