/*
 * Turns a boolean into one of two integers read from the converter parameter, with the false value
 * first and the true value second; anything it cannot read falls back to 0.
 */
using System;
using System.Globalization;
using System.Linq;
using Cirrious.CrossCore.Converters;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo
{
    /// <summary>
    /// Converts a boolean to either a parameter or another.
    /// See App.xaml for parameter info
    /// </summary>
    public class BooleanToIntConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var trueValue = 0;
            var falseValue = 0;

            try
            {
                // A string such as "5,10" is split on commas, and any other parameter is
                // enumerated as text; "5,10" then gives 10 for true and 5 for false.
                var values = parameter is string
                    ? ((string)parameter).Split(',')
                    : ((System.Collections.IEnumerable)parameter).Cast<object>().Select(x => x.ToString()).ToArray();
                if (values != null &&
                    values.Count() == 2)
                {
                    // An entry that fails to parse, or a list that does not have exactly two
                    // entries, leaves 0 in its place.
                    int.TryParse(values[0], out falseValue);
                    int.TryParse(values[1], out trueValue);
                }
            }
            catch
            {
                Logger.Warning(this, "Couldn't parse int values");
            }

            return (bool)value ? trueValue : falseValue;
        }

        public object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
}
