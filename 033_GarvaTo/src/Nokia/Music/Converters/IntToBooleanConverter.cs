/*
 * Converts an int into a flag that is true when the number is 1 or more.
 */
namespace Nokia.Music.Converters
{
    using System;
    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// Converter to convert an integer value to boolean value
    /// </summary>
    public sealed class IntToBooleanConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a boxed int, such as null or a boxed long, gives false. For
            // example, 3 gives true, while 0 and -2 give false.
            if (value is int)
            {
                int number = (int)value;
                return number >= 1;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
