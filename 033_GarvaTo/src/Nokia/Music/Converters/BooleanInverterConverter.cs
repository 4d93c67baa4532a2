/*
 * Negates a boolean for binding, so true becomes false and false becomes true; null or any
 * non-boolean value yields true.
 */
namespace Nokia.Music.Converters
{
    using System;
    using Cirrious.CrossCore;
    using Cirrious.CrossCore.Converters;

    public sealed class BooleanInverterConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? arg = value as bool?;
            if (arg != null)
            {
                return !arg.Value;
            }

            return true;
        }

        /// <summary>
        /// ConvertBack returns null for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
