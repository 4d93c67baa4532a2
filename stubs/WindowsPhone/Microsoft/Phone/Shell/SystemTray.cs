// Stand-in for Windows Phone's Microsoft.Phone.Shell.SystemTray (per-page attached settings; the static ones are the current page's).
using System.Windows;
using System.Windows.Media;

namespace Microsoft.Phone.Shell
{
    public class SystemTray : DependencyObject
    {
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(SystemTray), new PropertyMetadata(true));

        public static readonly DependencyProperty OpacityProperty =
            DependencyProperty.RegisterAttached("Opacity", typeof(double), typeof(SystemTray), new PropertyMetadata(1.0));

        public static readonly DependencyProperty BackgroundColorProperty =
            DependencyProperty.RegisterAttached("BackgroundColor", typeof(Color), typeof(SystemTray), null);

        public static readonly DependencyProperty ForegroundColorProperty =
            DependencyProperty.RegisterAttached("ForegroundColor", typeof(Color), typeof(SystemTray), null);

        public static readonly DependencyProperty ProgressIndicatorProperty =
            DependencyProperty.RegisterAttached("ProgressIndicator", typeof(ProgressIndicator), typeof(SystemTray), null);

        private static DependencyObject CurrentPage => StandIn.WindowsPhone.PhoneHost.Current?.CurrentPage ?? Holder;

        private static readonly DependencyObject Holder = new SystemTray();

        public static bool IsVisible
        {
            get => GetIsVisible(CurrentPage);
            set => SetIsVisible(CurrentPage, value);
        }

        public static double Opacity
        {
            get => GetOpacity(CurrentPage);
            set => SetOpacity(CurrentPage, value);
        }

        public static Color BackgroundColor
        {
            get => GetBackgroundColor(CurrentPage);
            set => SetBackgroundColor(CurrentPage, value);
        }

        public static Color ForegroundColor
        {
            get => GetForegroundColor(CurrentPage);
            set => SetForegroundColor(CurrentPage, value);
        }

        public static ProgressIndicator ProgressIndicator
        {
            get => GetProgressIndicator(CurrentPage);
            set => SetProgressIndicator(CurrentPage, value);
        }

        public static bool GetIsVisible(DependencyObject element) => (bool)element.GetValue(IsVisibleProperty);

        public static void SetIsVisible(DependencyObject element, bool isVisible) => element.SetValue(IsVisibleProperty, isVisible);

        public static double GetOpacity(DependencyObject element) => (double)element.GetValue(OpacityProperty);

        public static void SetOpacity(DependencyObject element, double opacity) => element.SetValue(OpacityProperty, opacity);

        public static Color GetBackgroundColor(DependencyObject element) => (Color)element.GetValue(BackgroundColorProperty);

        public static void SetBackgroundColor(DependencyObject element, Color color) => element.SetValue(BackgroundColorProperty, color);

        public static Color GetForegroundColor(DependencyObject element) => (Color)element.GetValue(ForegroundColorProperty);

        public static void SetForegroundColor(DependencyObject element, Color color) => element.SetValue(ForegroundColorProperty, color);

        public static ProgressIndicator GetProgressIndicator(DependencyObject element) => (ProgressIndicator)element.GetValue(ProgressIndicatorProperty);

        public static void SetProgressIndicator(DependencyObject element, ProgressIndicator progressIndicator)
        {
            element.SetValue(ProgressIndicatorProperty, progressIndicator);
            if (element is FrameworkElement fe && progressIndicator != null) fe.AddInheritanceChild(progressIndicator);
        }
    }
}
