// Stand-in for Windows.UI.Xaml.Documents.InlineCollection (Windows Runtime) (the runs of a text block or paragraph).
using System;
using System.Linq;

namespace Windows.UI.Xaml.Documents
{
    public sealed class InlineCollection : PresentationFrameworkCollection<Inline>
    {
        private readonly DependencyObject _owner;

        internal InlineCollection(DependencyObject owner)
        {
            _owner = owner;
            ItemAdded += inline =>
            {
                if (inline == null) return;
                if (_owner is FrameworkElement element) element.AddInheritanceChild(inline);
                else
                {
                    inline.InheritanceContextObject = _owner;
                    inline.RefreshDataContextBindings();
                }
                if (inline is Run run) run.Changed += RaiseTextChanged;
                if (inline is Span span) span.Inlines.TextChanged += RaiseTextChanged;
            };
            Changed += RaiseTextChanged;
        }

        internal event Action TextChanged;

        private void RaiseTextChanged() => TextChanged?.Invoke();

        public void Add(string text) => Add(new Run { Text = text });

        internal string PlainText => string.Concat(this.Select(i => i.PlainText));
    }
}
