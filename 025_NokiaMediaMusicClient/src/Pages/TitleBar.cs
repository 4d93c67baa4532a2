/*
 * Registers five attached properties, each with a null default and the same change callback, which
 * any element can carry. Any change in effective value, on any element, makes the callback call
 * Update on the application's root frame, but only when that frame is an
 * EnhancedPhoneApplicationFrame. The static Get and Set pairs follow the naming pattern that lets
 * XAML set these properties as attributes on elements.
 */
using System.Windows;
using System.Windows.Media;
using Nokia.Media.MusicClient.UIControls;
namespace Nokia.Media.MusicClient.Pages
{
    public class TitleBar
    {
        /// <summary>
        /// The callback runs only when the effective value changes. Setting the same value again
        /// does not refresh the frame.
        /// </summary>
        public static readonly DependencyProperty AlternateContentProperty = DependencyProperty.RegisterAttached("AlternateContent", typeof(object), typeof(TitleBar), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty AlternateContentTemplateProperty = DependencyProperty.RegisterAttached("AlternateContentTemplate", typeof(DataTemplate), typeof(TitleBar), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty PanelBackgroundProperty = DependencyProperty.RegisterAttached("PanelBackground", typeof(Brush), typeof(TitleBar), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty SystemTrayBackgroundProperty = DependencyProperty.RegisterAttached("SystemTrayBackground", typeof(Brush), typeof(TitleBar), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached("Text", typeof(string), typeof(TitleBar), new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Each getter returns null for an element that never had the property set, because every
        /// registration defaults to null.
        /// </summary>
        public static object GetAlternateContent(DependencyObject obj)
        {
            return obj.GetValue(AlternateContentProperty);
        }

        public static DataTemplate GetAlternateContentTemplate(DependencyObject obj)
        {
            // Casting the unset default null to DataTemplate gives null and does not throw.
            return (DataTemplate)obj.GetValue(AlternateContentTemplateProperty);
        }

        public static Brush GetPanelBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PanelBackgroundProperty);
        }

        public static Brush GetSystemTrayBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(SystemTrayBackgroundProperty);
        }

        public static string GetText(DependencyObject obj)
        {
            return (string)obj.GetValue(TextProperty);
        }

        /// <summary>
        /// Setting a value on an element runs OnPropertyChanged right away when the value differs
        /// from the current one.
        /// </summary>
        public static void SetAlternateContent(DependencyObject obj, object value)
        {
            obj.SetValue(AlternateContentProperty, value);
        }

        public static void SetAlternateContentTemplate(DependencyObject obj, DataTemplate value)
        {
            obj.SetValue(AlternateContentTemplateProperty, value);
        }

        public static void SetPanelBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(PanelBackgroundProperty, value);
        }

        public static void SetSystemTrayBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(SystemTrayBackgroundProperty, value);
        }

        public static void SetText(DependencyObject obj, string value)
        {
            obj.SetValue(TextProperty, value);
        }

        /// <summary>
        /// The callback ignores which element and property changed. Every change leads to the same
        /// full Update call on the frame. If RootVisual is null or another type, the change
        /// triggers nothing.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var phoneApplicationFrame = Application.Current.RootVisual as EnhancedPhoneApplicationFrame;
            if (phoneApplicationFrame != null)
            {
                phoneApplicationFrame.Update();
            }
        }
    }
}
