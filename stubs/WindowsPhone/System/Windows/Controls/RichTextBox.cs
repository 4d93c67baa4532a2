// Stand-in for Silverlight's System.Windows.Controls.RichTextBox.
using System.Windows.Documents;
using System.Windows.Markup;

namespace System.Windows.Controls
{
    [ContentProperty("Blocks")]
    public class RichTextBox : Control
    {
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(RichTextBox), null);

        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(RichTextBox), new PropertyMetadata(TextWrapping.Wrap));

        public RichTextBox()
        {
            Blocks = new BlockCollection(this);
        }

        public BlockCollection Blocks { get; }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public TextWrapping TextWrapping
        {
            get => (TextWrapping)GetValue(TextWrappingProperty);
            set => SetValue(TextWrappingProperty, value);
        }

        public TextAlignment TextAlignment { get; set; }

        /// <summary>
        /// The content as XAML: a Section of paragraphs (or a single paragraph); setting it replaces the blocks.
        /// </summary>
        public string Xaml
        {
            get => _xaml;
            set
            {
                _xaml = value;
                Blocks.Clear();
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                string xaml = value;
                if (!xaml.Contains("xmlns="))
                {
                    int end = xaml.IndexOf('>');
                    int selfClose = end > 0 && xaml[end - 1] == '/' ? end - 1 : end;
                    xaml = xaml.Substring(0, selfClose) + " xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"" + xaml.Substring(selfClose);
                }

                if (xaml.TrimStart().StartsWith("<Section", StringComparison.Ordinal))
                {
                    int open = xaml.IndexOf('>') + 1;
                    int close = xaml.LastIndexOf("</Section>", StringComparison.Ordinal);
                    xaml = "<Paragraph xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                        (close > open ? xaml.Substring(open, close - open) : string.Empty).Replace("<Paragraph>", string.Empty).Replace("</Paragraph>", "<LineBreak />") +
                        "</Paragraph>";
                }

                var block = StandIn.WindowsPhone.XamlLoader.Load(xaml) as Block;
                if (block != null)
                {
                    Blocks.Add(block);
                }
            }
        }

        private string _xaml;

        /// <summary>The blocks' text (what `show` prints).</summary>
        internal string PlainText
        {
            get
            {
                var parts = new System.Collections.Generic.List<string>();
                foreach (var block in Blocks) parts.Add(block.PlainText);
                return string.Join("\n", parts);
            }
        }
    }
}
