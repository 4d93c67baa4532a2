// Stand-in for Silverlight's System.Windows.Documents.Run.
using System.Windows.Markup;

namespace System.Windows.Documents
{
    [ContentProperty("Text")]
    public sealed class Run : Inline
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Run), new PropertyMetadata("", (d, e) => ((Run)d).Changed?.Invoke()));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        internal event Action Changed;

        internal override string PlainText => Text ?? "";
    }
}
