// Stand-in for Windows.UI.Xaml.Controls.ComboBox (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public class ComboBox : Primitives.Selector
    {
        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(ComboBox), null);

        public bool IsDropDownOpen
        {
            get => (bool)GetValue(IsDropDownOpenProperty);
            set => SetValue(IsDropDownOpenProperty, value);
        }

        public string PlaceholderText { get; set; }
    }
}
