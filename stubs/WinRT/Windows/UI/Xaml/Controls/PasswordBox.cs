// Stand-in for Windows.UI.Xaml.Controls.PasswordBox. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class PasswordBox : Control
    {
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register("Password", typeof(string), typeof(PasswordBox), new PropertyMetadata("", OnPasswordChanged));

        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(PasswordBox), null);

        public static readonly DependencyProperty PasswordCharProperty =
            DependencyProperty.Register("PasswordChar", typeof(char), typeof(PasswordBox), new PropertyMetadata('●'));

        public string Password
        {
            get => (string)GetValue(PasswordProperty);
            set => SetValue(PasswordProperty, value ?? throw new ArgumentNullException(nameof(value)));
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public char PasswordChar
        {
            get => (char)GetValue(PasswordCharProperty);
            set => SetValue(PasswordCharProperty, value);
        }

        public event RoutedEventHandler PasswordChanged;

        /// <summary>Raised before the edit context menu opens (no menu is shown here).</summary>
        public event ContextMenuOpeningEventHandler ContextMenuOpening;

        public void SelectAll()
        {
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (PasswordBox)d;
            box.PasswordChanged?.Invoke(box, new RoutedEventArgs { OriginalSource = box });
        }
    }
}
