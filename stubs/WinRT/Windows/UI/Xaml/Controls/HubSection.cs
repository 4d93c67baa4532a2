// Stand-in for Windows.UI.Xaml.Controls.HubSection (Windows Runtime): a hub's section, showing its
// ContentTemplate's content.
using System.Collections.Generic;

namespace Windows.UI.Xaml.Controls
{
    // A DataTemplate written directly inside <HubSection> is its ContentTemplate, as on Windows.
    [Windows.UI.Xaml.Markup.ContentProperty("ContentTemplate")]
    public class HubSection : Control
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(HubSection), null);

        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(HubSection), new PropertyMetadata(null, (d, e) => ((HubSection)d).BuildContent()));

        public static readonly DependencyProperty IsHeaderInteractiveProperty =
            DependencyProperty.Register("IsHeaderInteractive", typeof(bool), typeof(HubSection), null);

        private UIElement _content;

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        public bool IsHeaderInteractive
        {
            get => (bool)GetValue(IsHeaderInteractiveProperty);
            set => SetValue(IsHeaderInteractiveProperty, value);
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                foreach (var child in base.VisualChildren) yield return child;
                if (_content != null) yield return _content;
            }
        }

        private void BuildContent()
        {
            _content?.SetVisualParent(null);
            _content = ContentTemplate?.LoadContent() as UIElement;
            _content?.SetVisualParent(this);
        }
    }
}
