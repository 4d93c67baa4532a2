// Stand-in for Silverlight's System.Windows.Controls.ContentPresenter.
using System.Collections.Generic;
using System.Windows.Markup;
using StandIn.WindowsPhone;
using StandIn.Xaml.Core;

namespace System.Windows.Controls
{
    [ContentProperty("Content")]
    public class ContentPresenter : FrameworkElement
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(ContentPresenter), new PropertyMetadata(null, OnChanged));

        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ContentPresenter), new PropertyMetadata(null, OnChanged));

        private readonly ContentHost<UIElement> _host;

        public ContentPresenter()
        {
            _host = new ContentHost<UIElement>(this);
        }

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                if (_host.Visual != null) yield return _host.Visual;
            }
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var presenter = (ContentPresenter)d;
            presenter._host.Update(presenter.Content, presenter.ContentTemplate);
        }
    }
}
