namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Cirrious.CrossCore.Converters;
    using Cirrious.CrossCore.UI;
    using Cirrious.MvvmCross.Plugins.Visibility;
    using Nokia.Music.Strings;

    public sealed class StringFormatConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            // Returns "" when either value or parameter is null, so the bound text clears instead
            // of showing a placeholder.
            if (value != null && parameter != null)
            {
                // The parameter is a translation key whose text is a format string with {0}; when
                // no text is found the raw value is shown.
                if (!string.IsNullOrEmpty(Translation.Get(parameter.ToString())))
                {
                    result = string.Format(Translation.Get(parameter.ToString()), value);
                }
                else
                {
                    result = value.ToString();
                }
            }

            return result;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
