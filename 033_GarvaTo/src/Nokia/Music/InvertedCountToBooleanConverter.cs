/*
 * Converts an int to true whenever it differs from the int given as the converter parameter, so a
 * count of 3 against parameter 0 gives true.
 */
using Cirrious.CrossCore.Converters;
using System;
using System.Globalization;

namespace Nokia.Music
{
    public sealed class InvertedCountToBooleanConverter : MvxValueConverter<int, bool>
    {

        protected override bool Convert(int value,
                                         Type targetType,
                                         object parameter,
                                         CultureInfo culture)
        {
            return (value != (int)parameter);
        }
    }
}
