/*
 * Converts a bool binding value into a checkbox image that matches the current phone theme, which
 * it reads from the PhoneDarkThemeVisibility application resource. True picks the checked image;
 * null or false picks the unchecked one. A non-null value that is not a bool fails the cast. The
 * conversion works in one direction only, and ConvertBack throws.
 */
namespace Nokia.OPE.OpeUI.General
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    public class HelpImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isDarkTheme = ((Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"]) == Visibility.Visible;

            var imagePath = isDarkTheme
                ? (value != null && (bool)value ? @"/Nokia.OPE.OpeUI;component/Resources/dark_checked.png" : @"/Nokia.OPE.OpeUI;component/Resources/dark_unchecked.png")
                : (value != null && (bool)value ? @"/Nokia.OPE.OpeUI;component/Resources/light_checked.png" : @"/Nokia.OPE.OpeUI;component/Resources/light_unchecked.png");

            return new BitmapImage(new Uri(imagePath, UriKind.Relative));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
