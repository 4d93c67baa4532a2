// Stand-in for Windows.UI.Xaml.Controls.Hub (Windows Runtime): a header and sections inside a scroll
// viewer. With no screen, every section counts as in view: SectionsInViewChanged reports them all
// when the hub is shown.
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Controls
{
    [ContentProperty("Sections")]
    public class Hub : Control
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(Hub), new PropertyMetadata(null, (d, e) => ((Hub)d).OnHeaderChanged(e.OldValue, e.NewValue)));

        private readonly ScrollViewer _scroller = new ScrollViewer();
        private readonly StackPanel _panel = new StackPanel { Orientation = Orientation.Horizontal };
        private bool _reported;

        public Hub()
        {
            Sections = new PresentationFrameworkCollection<HubSection>();
            Sections.ItemAdded += section => _panel.Children.Add(section);
            Sections.ItemRemoved += section => _panel.Children.Remove(section);
            _scroller.Content = _panel;
            _scroller.SetVisualParent(this);
            Loaded += (s, e) => ReportSectionsInView();
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public PresentationFrameworkCollection<HubSection> Sections { get; }

        public IList<HubSection> SectionsInView => Sections.ToList();

        public event SectionsInViewChangedEventHandler SectionsInViewChanged;

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                foreach (var child in base.VisualChildren) yield return child;
                if (Header is UIElement header) yield return header;
                yield return _scroller;
            }
        }

        public void ScrollToSection(HubSection section)
        {
            double offset = 0;
            foreach (var s in Sections)
            {
                if (s == section) break;
                offset += s.ActualWidth;
            }

            _scroller.ChangeView(offset, null, null);
        }

        private void OnHeaderChanged(object oldHeader, object newHeader)
        {
            (oldHeader as UIElement)?.SetVisualParent(null);
            (newHeader as UIElement)?.SetVisualParent(this);
        }

        private void ReportSectionsInView()
        {
            if (_reported) return;
            _reported = true;
            SectionsInViewChanged?.Invoke(this, new SectionsInViewChangedEventArgs(Sections.ToList(), new List<HubSection>()));
        }
    }
}
