/*
 * Turns a boolean into Visible or Collapsed, leaving the decision to ParentalAdvisoryUtility, so
 * bindings and direct calls to ToVisibility give the same answer.
 */
using Nokia.Entertainment.Music.Client.Models;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Nokia.Entertainment.Music.Client.Converters
{
    internal sealed class ParentalAdvisoryVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // The value must be a boxed bool; null or any other type makes this cast throw.
            return ToVisibility((bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }

        #endregion

        public static Visibility ToVisibility(bool value)
        {
            return ParentalAdvisoryUtility.ParentalAdvisory(value) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
