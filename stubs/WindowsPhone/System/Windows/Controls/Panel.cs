// Stand-in for Silverlight's System.Windows.Controls.Panel.
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    [ContentProperty("Children")]
    public abstract class Panel : FrameworkElement
    {
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(Brush), typeof(Panel), null);

        protected Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        public Brush Background
        {
            get => (Brush)GetValue(BackgroundProperty);
            set => SetValue(BackgroundProperty, value);
        }

        public bool IsItemsHost { get; internal set; }

        internal override IEnumerable<UIElement> VisualChildren => Children;
    }
}
