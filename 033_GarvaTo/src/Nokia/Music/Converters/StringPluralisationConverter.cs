namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Cirrious.CrossCore.Converters;
    using Cirrious.CrossCore.UI;
    using Cirrious.MvvmCross.Plugins.Visibility;
    using Nokia.Music.Strings;

    public sealed class StringPluralisationConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            if (value != null && parameter != null)
            {
                // The parameter is a key prefix: a value of exactly 1 uses the key plus
                // "Singular", every other count, including 0, uses the key plus "Plural". The
                // value must be a boxed int.
                result = string.Format((int)value == 1
                                            ? Translation.Get(parameter + "Singular")
                                            : Translation.Get(parameter + "Plural"), value);
            }

            return result;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
