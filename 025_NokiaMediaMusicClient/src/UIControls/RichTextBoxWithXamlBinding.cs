using System.Windows;
using System.Windows.Controls;

namespace Nokia.Media.MusicClient.UIControls
{
    /// <summary>
    /// Uses <see cref="FrameworkElement.Tag"/> to achieve the data binding scenario,
    /// as XAML is not a <see cref="DependencyProperty"/> on a <see cref="RichTextBox"/>.
    /// </summary>
    public class RichTextBoxWithXamlBinding : RichTextBox
    {
        public RichTextBoxWithXamlBinding()
        {
            // Reuses the stock RichTextBox look instead of a style of its own.
            DefaultStyleKey = typeof(RichTextBox);
            Loaded += RichTextBoxWithXamlBindingLoaded;
        }

        /// <summary>
        /// Assign the value stashed in the Tag as Xaml.
        /// </summary>
        void RichTextBoxWithXamlBindingLoaded(object sender, RoutedEventArgs e)
        {
            if (Tag != null)
            {
                Xaml = Tag.ToString();
            }
        }
    }
}
