/*
 * Converters that format a bound value with a format string passed as the parameter, and that turn
 * a duration code containing a number and a unit letter (d, w, m or y) into short text.
 */
using System;
using System.Text.RegularExpressions;
using Cirrious.CrossCore.Converters;
using System.Globalization;

namespace GarvaTo.Converters
{
    public sealed class FixedStringFormatConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {            
            var result = string.Empty;
            if (value != null && parameter != null)
            {
                try
                {
                    // The binding culture is used, and the parameter is the raw format string. For
                    // example, "{0} tracks" with 12 gives "12 tracks". If Format throws, the
                    // value's own text is used instead. A null value or parameter gives an empty
                    // string.
                    result = string.Format(culture, parameter.ToString(), value);
                }
                catch
                {
                    result = value.ToString();
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public sealed class DurationIsoToStringConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            if (value != null)
            {
                // A value that is not a string, or is empty, gives an empty string.
                var promoDuration = value as string;
                if (!string.IsNullOrEmpty(promoDuration))
                {
                    // Each match takes the first run of digits and the first unit letter anywhere
                    // in the text, in either case. For example, "P2W" gives 2 and 'W', and "P1Y"
                    // gives 1 and 'Y'.
                    var numberMatch = Regex.Match(promoDuration, @"\d+");
                    var unitMatch = Regex.Match(promoDuration, "[dDwWmMyY]");
                    int number;
                    // If there are no digits or no unit letter, or the digits overflow int, the
                    // result stays empty.
                    if (numberMatch.Success && unitMatch.Success && int.TryParse(numberMatch.Value, out number))
                    {
                        var unitOfTime = unitMatch.Value.ToLowerInvariant().ToCharArray()[0];

                        // A count of exactly 1 gives the singular text with no number, so "P1Y"
                        // gives "_year". Any other count, including 0, gives the plural text with
                        // the number, so "P2W" gives "_2 weeks".
                        if (number == 1)
                        {
                            switch (unitOfTime)
                            {
                                case 'd':
                                    result = "_day";
                                    break;
                                case 'w':
                                    result = "_week";
                                    break;
                                case 'm':
                                    result = "_month";
                                    break;
                                case 'y':
                                    result = "_year";
                                    break;
                            }
                        }
                        else
                        {
                            switch (unitOfTime)
                            {
                                case 'd':
                                    result = string.Format("_{0} days", number);
                                    break;
                                case 'w':
                                    result = string.Format("_{0} weeks", number);
                                    break;
                                case 'm':
                                    result = string.Format("_{0} months", number);
                                    break;
                                case 'y':
                                    result = string.Format("_{0} years", number);
                                    break;
                            }
                        }
                    }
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
