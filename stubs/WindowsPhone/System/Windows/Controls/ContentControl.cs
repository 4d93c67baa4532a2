// Stand-in for Silverlight's System.Windows.Controls.ContentControl (content shown directly or through ContentTemplate; with a template,
// by the template's ContentPresenter).
using System.Collections.Generic;
using System.Windows.Markup;
using StandIn.WindowsPhone;
using StandIn.Xaml.Core;

namespace System.Windows.Controls
{
    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(ContentControl), new PropertyMetadata(null, OnContentPropertyChanged));

        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ContentControl), new PropertyMetadata(null, OnContentTemplatePropertyChanged));

        private readonly ContentHost<UIElement> _host;

        public ContentControl()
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

        internal UIElement ContentVisual => _host.Visual;

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                foreach (var child in base.VisualChildren) yield return child;
                // With a template, its ContentPresenter shows the content (else it would stand twice).
                if (_host.Visual != null && TemplateRoot == null) yield return _host.Visual;
            }
        }

        protected virtual void OnContentChanged(object oldContent, object newContent)
        {
        }

        protected virtual void OnContentTemplateChanged(DataTemplate oldContentTemplate, DataTemplate newContentTemplate)
        {
        }

        private static void OnContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ContentControl)d;
            control._host.Update(e.NewValue, control.ContentTemplate);
            control.OnContentChanged(e.OldValue, e.NewValue);
        }

        private static void OnContentTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ContentControl)d;
            control._host.Update(control.Content, (DataTemplate)e.NewValue);
            control.OnContentTemplateChanged((DataTemplate)e.OldValue, (DataTemplate)e.NewValue);
        }
    }
}
