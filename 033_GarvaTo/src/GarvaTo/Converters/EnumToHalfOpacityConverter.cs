/*
 * Maps an enum match to half opacity: a new EnumToBooleanConverter tests whether the value's name
 * is among the '|'-separated names in the parameter, so a match gives 0.5f and anything else,
 * including a null value or parameter, gives 1f.
 */
using System;
using System.Text;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    public sealed class EnumToHalfOpacityConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var enumBoolean = new EnumToBooleanConverter();
            return (bool) enumBoolean.Convert(value, targetType, parameter, culture) ? 0.5f : 1f;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
