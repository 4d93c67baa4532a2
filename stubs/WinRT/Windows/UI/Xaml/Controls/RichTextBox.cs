// Stand-in for Windows.UI.Xaml.Controls.RichTextBox. (Windows Runtime)
using System;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Controls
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

        /// <summary>The blocks' text (what `show` prints).</summary>
        internal string PlainText
        {
            get
            {
                var parts = new global::System.Collections.Generic.List<string>();
                foreach (var block in Blocks) parts.Add(block.PlainText);
                return string.Join("\n", parts);
            }
        }
    }
}
