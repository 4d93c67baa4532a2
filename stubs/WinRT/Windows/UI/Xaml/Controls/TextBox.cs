// Stand-in for Windows.UI.Xaml.Controls.TextBox (Windows Runtime) (text, selection, TextChanged; two-way bindings follow each change).
using System;
using Windows.Foundation;
using System.Windows.Input;
using Windows.UI.Xaml.Input;

namespace Windows.UI.Xaml.Controls
{
    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TextBox), new PropertyMetadata("", OnTextChanged));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextBox), null);

        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(TextBox), null);

        public static readonly DependencyProperty AcceptsReturnProperty =
            DependencyProperty.Register("AcceptsReturn", typeof(bool), typeof(TextBox), null);

        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(TextBox), new PropertyMetadata(TextWrapping.NoWrap));

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(TextBox), new PropertyMetadata(TextAlignment.Left));

        public static readonly DependencyProperty InputScopeProperty =
            DependencyProperty.Register("InputScope", typeof(InputScope), typeof(TextBox), null);

        public static readonly DependencyProperty SelectionForegroundProperty =
            DependencyProperty.Register("SelectionForeground", typeof(Media.Brush), typeof(TextBox), null);

        public static readonly DependencyProperty SelectionBackgroundProperty =
            DependencyProperty.Register("SelectionBackground", typeof(Media.Brush), typeof(TextBox), null);

        public TextBox()
        {
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value ?? throw new ArgumentNullException(nameof(value)));
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public bool AcceptsReturn
        {
            get => (bool)GetValue(AcceptsReturnProperty);
            set => SetValue(AcceptsReturnProperty, value);
        }

        public TextWrapping TextWrapping
        {
            get => (TextWrapping)GetValue(TextWrappingProperty);
            set => SetValue(TextWrappingProperty, value);
        }

        public TextAlignment TextAlignment
        {
            get => (TextAlignment)GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }

        public InputScope InputScope
        {
            get => (InputScope)GetValue(InputScopeProperty);
            set => SetValue(InputScopeProperty, value);
        }

        public Media.Brush SelectionForeground
        {
            get => (Media.Brush)GetValue(SelectionForegroundProperty);
            set => SetValue(SelectionForegroundProperty, value);
        }

        public Media.Brush SelectionBackground
        {
            get => (Media.Brush)GetValue(SelectionBackgroundProperty);
            set => SetValue(SelectionBackgroundProperty, value);
        }

        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }

        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }

        public int SelectionStart { get; set; }

        public int SelectionLength { get; set; }

        public string SelectedText
        {
            get
            {
                string text = Text ?? "";
                int start = Math.Min(SelectionStart, text.Length);
                return text.Substring(start, Math.Min(SelectionLength, text.Length - start));
            }
            set
            {
                string text = Text ?? "";
                int start = Math.Min(SelectionStart, text.Length);
                int length = Math.Min(SelectionLength, text.Length - start);
                Text = text.Substring(0, start) + (value ?? "") + text.Substring(start + length);
                SelectionLength = (value ?? "").Length;
            }
        }

        public event TextChangedEventHandler TextChanged;

        public event RoutedEventHandler SelectionChanged;

        /// <summary>Raised before the edit context menu opens (no menu is shown here).</summary>
        public event ContextMenuOpeningEventHandler ContextMenuOpening;

        public void Select(int start, int length)
        {
            SelectionStart = start;
            SelectionLength = length;
            SelectionChanged?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }

        public void SelectAll() => Select(0, (Text ?? "").Length);

        public Rect GetRectFromCharacterIndex(int charIndex) => new Rect(0, 0, 0, 0);

        protected virtual void OnTextChangedInternal()
        {
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (TextBox)d;
            string text = (string)e.NewValue ?? "";
            if (box.SelectionStart > text.Length) box.SelectionStart = text.Length;
            box.TextChanged?.Invoke(box, new TextChangedEventArgs { OriginalSource = box });
        }
    }
}
